/*
 * A grid column whose cell template is a DataGridViewNumericUpDownCell. The column's Minimum and
 * Maximum read and write that template. The CellTemplate setter rejects any other cell type with
 * InvalidCastException.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace HondanaSan
{
	public class DataGridViewNumericUpDownColumn : DataGridViewColumn
	{
		 public DataGridViewNumericUpDownCell DataGridViewNumericUpDownCell
		 {
			 get
			 {
				 return (DataGridViewNumericUpDownCell)this.CellTemplate;
			 }
		 }

		 /// <summary>
		 /// This matches the cell's initial maximum of 100, so the designer does not serialize an
		 /// unchanged value.
		 /// </summary>
		 [DefaultValue(100)]
		 public decimal Maximum
		 {
			 get
			 {
				 return this.DataGridViewNumericUpDownCell.Maximum;
			 }
			 set
			 {
				 // Only the template changes here; cells already in rows keep the range they were
				 // cloned with, and only cells cloned afterwards get the new value.
				 this.DataGridViewNumericUpDownCell.Maximum = value;
			 }
		 }

		 [DefaultValue(0)]
		 public decimal Minimum
		 {
			 get
			 {
				 return this.DataGridViewNumericUpDownCell.Minimum;
			 }
			 set
			 {
				 this.DataGridViewNumericUpDownCell.Minimum = value;
			 }
		 }

		 public DataGridViewNumericUpDownColumn():base(new DataGridViewNumericUpDownCell())
		 {

		 }

		 public override DataGridViewCell CellTemplate
		 {
			 get
			 {
				 return base.CellTemplate;
			 }
			 set
			 {
				 // Accepts only a DataGridViewNumericUpDownCell or a type derived from it; null
				 // passes through to the base setter.
				 if(value != null && !typeof(DataGridViewNumericUpDownCell).IsAssignableFrom(value.GetType()))
				 {
					 throw new InvalidCastException("CellTemplateはDataGridViewNumericUpDownCellでなくてはなりません。");
				 }

				 base.CellTemplate = value;
			 }
		 }
	}
}
