/*
 * Numeric up-down that raises FormValueChanged on each TextChanged of the control and turns the
 * Enter key into FormEnter, with this control as sender.
 */
using System;
using System.Windows.Forms;

namespace HondanaSan
{
	/// <summary>
	/// FormNumericUpDown の概要の説明です｡
	/// </summary>
	public class FormNumericUpDown : NumericUpDown,FormControl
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

		public FormNumericUpDown()
		{
			this.TextChanged += delegate(object sender, EventArgs e)
			{
				if(_formValueChanged!=null)
					_formValueChanged(this,new EventArgs());
			};
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
		{
			// Enter is caught in ProcessCmdKey rather than KeyDown. Returning true marks it
			// handled, so it goes no further even when nobody listens to FormEnter. Other keys
			// take the normal path.
			if(keyData == Keys.Enter)
			{
				if(_formEnter != null)
					_formEnter(this,new EventArgs());
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
	}
}
