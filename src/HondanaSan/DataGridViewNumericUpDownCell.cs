/*
 * A text box cell whose editor is a NumericUpDown limited by this cell's Minimum and Maximum,
 * which default to 0 and 100. Clone copies both bounds, so cells created from a column's template
 * keep the range. InitializeEditingControl pushes the bounds and the current value into the editor
 * when editing starts.
 */
using System;
using System.Windows.Forms;

namespace HondanaSan
{
	public class DataGridViewNumericUpDownCell : DataGridViewTextBoxCell
	{
		private decimal _minimum;
		private decimal _maximum = 100;
		public decimal Maximum
		{
			get { return this._maximum; }
			set { this._maximum = value; }
		}

		public decimal Minimum
		{
			get { return this._minimum; }
			set { this._minimum = value; }
		}

		public DataGridViewNumericUpDownCell():base()
		{

		}

		public override object Clone()
		{
			// The base Clone creates an object of this cell's runtime type, so the cast succeeds;
			// without the two copies below, cloned cells would fall back to 0..100.
			DataGridViewNumericUpDownCell c = base.Clone() as DataGridViewNumericUpDownCell;
			c.Maximum = this.Maximum;
			c.Minimum = this.Minimum;
			return c;
		}

		public override Type EditType
		{
			get { return typeof(DataGridViewNumericUpDownEditingControl); }
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			DataGridViewNumericUpDownEditingControl editor = this.DataGridView.EditingControl as DataGridViewNumericUpDownEditingControl;
			// Monoでは基底クラスが編集コントロールをテキストボックスに替えるので、そのまま文字で編集させる
			if (editor == null) return;
			// The bounds are set before Value, so the value is checked against this cell's range
			// and not against the range left over from the previous edit. For example, a cell
			// value of 5 parses to 5 and is accepted within 0..100.
			editor.Maximum = this.Maximum;
			editor.Minimum = this.Minimum;
			// An empty cell (null or DBNull) starts at Minimum; a value outside
			// Minimum..Maximum makes NumericUpDown throw.
			string text = Convert.ToString(this.Value);
			editor.Value = string.IsNullOrEmpty(text) ? this.Minimum : decimal.Parse(text);
		}
	}
}
