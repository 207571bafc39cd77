/*
 * A NumericUpDown that acts as a grid's editing control. The grid assigns the owning grid and row
 * index and reads the edited value back as text. Every value change sets the changed flag and
 * marks the grid's current cell dirty. The cell style's font and colors are copied in, and a
 * translucent background is made opaque.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace HondanaSan
{
	public class DataGridViewNumericUpDownEditingControl : NumericUpDown, IDataGridViewEditingControl
	{
		private DataGridView _dataGridView;
		private int _rowIndex;
		private bool _changed;


		public DataGridViewNumericUpDownEditingControl()
			: base()
		{

		}

		protected override void OnValueChanged(EventArgs e)
		{
			// Any change sets the flag, including one made by code; the grid clears it again
			// through EditingControlValueChanged.
			this._changed = true;
			this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
			base.OnValueChanged(e);
		}

		#region IDataGridViewEditingControl メンバ

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			this.Font = dataGridViewCellStyle.Font;
			// Alpha is forced to 255. For example, ARGB (128, 255, 0, 0) becomes (255, 255, 0, 0).
			// The editing panel behind the control gets the same opaque color.
			if (dataGridViewCellStyle.BackColor.A < 255)
			{
				Color c = Color.FromArgb(255, dataGridViewCellStyle.BackColor);
				this.BackColor = c;
				this._dataGridView.EditingPanel.BackColor = c;
			}
			else
			{
				this.BackColor = dataGridViewCellStyle.BackColor;
			}
			this.ForeColor = dataGridViewCellStyle.ForeColor;
		}

		public DataGridView EditingControlDataGridView
		{
			get
			{
				return this._dataGridView;
			}
			set
			{
				if (this._dataGridView != value)
				{
					this._dataGridView = value;
				}
			}
		}

		public object EditingControlFormattedValue
		{
			get
			{
				return this.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting);
			}
			set
			{
				// The incoming value is expected to be text in the same form that
				// GetEditingControlFormattedValue returns, parsed with the current culture.
				this.Value = decimal.Parse((string)value);
			}
		}

		public int EditingControlRowIndex
		{
			get
			{
				return this._rowIndex;
			}
			set
			{
				if (this._rowIndex != value)
				{
					this._rowIndex = value;
				}
			}
		}

		public bool EditingControlValueChanged
		{
			get
			{
				return this._changed;
			}
			set
			{
				if (this._changed != value)
				{
					this._changed = value;
				}
			}
		}

		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			// Modifier bits are masked off, so Shift+Up counts as Up. Paging, Home, End and arrow
			// keys are kept by the control; the grid's own preference in dataGridViewWantsInputKey
			// is not consulted.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Prior:
				case Keys.Next:
				case Keys.End:
				case Keys.Home:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					return true;
				default:
					return false;
			}
		}

		public Cursor EditingPanelCursor
		{
			get { return base.Cursor; }
		}

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			// The value is formatted with the current culture, the same format the formatted-value
			// setter parses.
			return this.Value.ToString();
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
			// With selectAll the whole text is selected; otherwise the caret goes to the end of
			// the text with nothing selected.
			if (selectAll)
			{
				this.Select(0, this.Text.Length);
			}
			else
			{
				this.Select(this.Text.Length, 0);
			}
		}

		public bool RepositionEditingControlOnValueChange
		{
			get { return false; }
		}

		#endregion
	}
}
