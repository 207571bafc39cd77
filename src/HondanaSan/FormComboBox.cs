/*
 * Combo box that raises FormValueChanged on each SelectedIndexChanged and FormEnter on a KeyDown
 * of plain Enter, both with this control as sender. Typed text that changes no selected index
 * raises no FormValueChanged.
 */
using System;
using System.Windows.Forms;
namespace HondanaSan
{
	/// <summary>
	/// FormComboBox の概要の説明です｡
	/// </summary>
	public class FormComboBox : ComboBox,FormControl
	{
		event EventHandler _formValueChanged;
		public event EventHandler FormValueChanged
		{
			add
			{
				_formValueChanged += value;
			}
			remove
			{
				_formValueChanged -= value;
			}
		}

		event EventHandler _formEnter;
		public event EventHandler FormEnter
		{
			add
			{
				_formEnter += value;
			}
			remove
			{
				_formEnter -= value;
			}
		}

		public FormComboBox()
		{
			KeyDown+=new KeyEventHandler(FormComboBox_KeyDown);
			SelectedIndexChanged +=new EventHandler((sender,e)=>{if(_formValueChanged!=null) _formValueChanged(this,new EventArgs());});
		}

		void FormComboBox_KeyDown(object sender, KeyEventArgs e)
		{
			// The KeyData comparison is exact, so Enter with any modifier is ignored.
			if(e.KeyData==Keys.Enter)
			{
				if(_formEnter != null)
					_formEnter(this,new EventArgs());
			}
		}
	}
}
