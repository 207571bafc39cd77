/*
 * After each normal paint, redraws a 3D border around the tab strip and around the whole control.
 */
using System.Windows.Forms;
using System.Drawing;

namespace HondanaSan
{
	public class BorderTabControl : TabControl
	{
		const int WM_PAINT = 0x000F;
		protected override void WndProc(ref Message m)
		{
			// Base painting runs first so the border is drawn on top of it rather than painted
			// over.
			base.WndProc(ref m);
			switch (m.Msg)
			{
				case WM_PAINT:
					
					using (Graphics g = this.CreateGraphics())
					{
						if (this.TabPages.Count > 0)
						{
							Rectangle tabRec = new Rectangle(this.ClientRectangle.X - 1, this.ClientRectangle.Y - 1,
								this.ClientRectangle.Width + 1, this.TabPages[0].Top);
							ControlPaint.DrawBorder3D(g, tabRec);
						}
						Rectangle rec = new Rectangle(this.ClientRectangle.X - 1, this.ClientRectangle.Y - 1,
							this.ClientRectangle.Width + 1, this.ClientRectangle.Height + 1);
						ControlPaint.DrawBorder3D(g, rec);
					}
					break;
			}
		}

	}
}
