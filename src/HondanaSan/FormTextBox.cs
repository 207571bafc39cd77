/*
 * Text box that selects all its text on focus and on double click, raises FormValueChanged on each
 * TextChanged and turns Enter into FormEnter. A left button press on an unfocused box only gives
 * it focus.
 */
using System;
using System.Windows.Forms;
namespace HondanaSan
{
	/// <summary>
	/// FormTextBox の概要の説明です｡
	/// </summary>
	public class FormTextBox : TextBox,FormControl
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

		public FormTextBox()
		{
			Enter += delegate(object sender, EventArgs e)
			{
				SelectAll();
			};

			DoubleClick += delegate(object sender, EventArgs e)
			{
				SelectAll();
			};

			TextChanged += delegate(object sender, EventArgs e)
			{
				if(_formValueChanged!=null)
					_formValueChanged(this,new EventArgs());
			};
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
		{
			if(keyData == Keys.Enter)
			{
				if(_formEnter != null)
					_formEnter(this,new EventArgs());
				// Returning true consumes Enter even when FormEnter has no listeners.
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				// 0x201 is the same left-button-down code that BalloonToolTip names
				// WM_LBUTTONDOWN. Returning without calling the base swallows that first click, so
				// it places no caret and the select-all made by the Enter handler stays.
				case 0x201:
					if(!Focused)
					{
						Focus();
						return;
					}
					break;
			}
			base.WndProc (ref m);
		}
	}
}
