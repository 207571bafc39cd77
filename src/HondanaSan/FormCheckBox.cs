/*
 * Check box that reports edits through the FormControl events: each CheckedChanged raises
 * FormValueChanged, and a KeyDown whose KeyData is exactly Enter raises FormEnter, with this
 * control as sender.
 */
using System;
using System.Windows.Forms;

namespace HondanaSan
{
	/// <summary>
	/// FormCheckBox の概要の説明です｡
	/// </summary>
	public class FormCheckBox : CheckBox,FormControl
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

		public FormCheckBox()
		{
			KeyDown+=new KeyEventHandler(FormCheckBox_KeyDown);
			CheckedChanged +=new EventHandler((sender,e)=>{if(_formValueChanged!=null) _formValueChanged(this,new EventArgs());});
		}

		void FormCheckBox_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyData includes modifiers, so Shift+Enter or Ctrl+Enter do not match.
			if(e.KeyData==Keys.Enter)
			{
				if(_formEnter != null)
					_formEnter(this,new EventArgs());
			}
		}
	}
}
