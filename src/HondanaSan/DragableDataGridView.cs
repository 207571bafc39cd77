/*
 * A data grid view that starts an item drag when a selected cell is pressed and the pointer then
 * moves, and that scrolls while something is dragged over it. Pressing the left button on an
 * already selected cell, while no cell is being edited, records the screen position and skips the
 * base handler, so the selection stays. Moving more than 5 pixels raises ItemDrag with the
 * selected cells and clears the position; releasing the button also clears it. While a dragged
 * item rests near the top or bottom edge, the grid scrolls one row every half second.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace HondanaSan
{
	public class  DragableDataGridView : DataGridView
	{
		/// <summary>
		/// Tick count of the last scroll step, or of the last pointer movement during drag-over.
		/// </summary>
		private int _keepTime;
		/// <summary>
		/// Point.Empty means that no press is waiting to become a drag.
		/// </summary>
		private Point _dragPoint = Point.Empty;
		private Point _previousPoint = Point.Empty;

		public event ItemDragEventHandler ItemDrag;

		public DragableDataGridView()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.RowTemplate.Height = 21;
			this.DragOver += new DragEventHandler(DragableDataGridView_DragOver);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) > 0 && e.RowIndex >= 0 && e.ColumnIndex >= 0 && this[e.ColumnIndex, e.RowIndex].Selected && this.EditingControl == null)
			{
				this._dragPoint = Cursor.Position;
			}
			else
			{
				base.OnCellMouseDown(e);
			}

		}
		protected override void OnCellMouseMove(DataGridViewCellMouseEventArgs e)
		{
			base.OnCellMouseMove(e);

			if (this.SelectedCells.Count == 0) return;
			if (this._dragPoint == Point.Empty) return;
			if ((e.Button & MouseButtons.Left) == 0) return;

			Point dragPoint = new Point(this._dragPoint.X, this._dragPoint.Y);
			dragPoint.Offset(-Cursor.Position.X, -Cursor.Position.Y);
			// Example: a press at (100,100) with the pointer now at (103,104) gives a distance of
			// 5, which is not enough. At (104,104) the distance is about 5.66, which starts the
			// drag.
			double dist = Math.Sqrt((double)dragPoint.X * dragPoint.X + (double)dragPoint.Y * dragPoint.Y);
			if (dist > 5)
			{
				if(this.ItemDrag != null)
				{
					DataGridViewCell[] cells = new DataGridViewCell[this.SelectedCells.Count];
					int i = 0;
					foreach(DataGridViewCell cell in this.SelectedCells)
					{
						cells[i++] = cell;
					}
					this.ItemDrag(this, new ItemDragEventArgs(e.Button, cells));
				}
				this._dragPoint = Point.Empty;
			}
		}

		protected override void OnCellMouseUp(DataGridViewCellMouseEventArgs e)
		{
			this._dragPoint = Point.Empty;
			base.OnCellMouseUp (e);
		}

		private void DragableDataGridView_DragOver(object sender, DragEventArgs e)
		{
			if (this._previousPoint == this.PointToClient(Cursor.Position))
			{
				if (Environment.TickCount - this._keepTime > 500 && this.FirstDisplayedScrollingRowIndex >= 0)
				{
					this._keepTime = Environment.TickCount;
					int firstRow = this.FirstDisplayedScrollingRowIndex;
					Rectangle rect = this.GetRowDisplayRectangle(firstRow, false);
					// A band 30 pixels tall along the bottom of the control, measured in client
					// coordinates.
					Rectangle footer = new Rectangle(0, this.Height - 30, this.Width, 30);
					if(rect.Contains(this._previousPoint) && firstRow != 0)
					{
						this.FirstDisplayedScrollingRowIndex--;
					}
					else if(footer.Contains(this._previousPoint) && this.FirstDisplayedScrollingRowIndex + 1 < this.Rows.Count)
					{
						this.FirstDisplayedScrollingRowIndex++;
					}
				}
			}
			else
			{
				this._keepTime = Environment.TickCount;
			}

			this._previousPoint = this.PointToClient(Cursor.Position);
		}

	}
}
