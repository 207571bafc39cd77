/*
 * A data grid view that raises CurrentItemChanged when the user clicks a data cell or presses
 * Return, and adjusts editing and repainting for Mono. A click on a data cell with no modifier key
 * held selects that cell first and then fires the event. Return fires the event in place of the
 * base key handling. On Mono, starting a cell edit also calls BeginEdit on the bound row's item.
 * Releasing an arrow key or finishing a drag on the vertical scroll bar repaints the whole grid.
 */
using System;
using System.Windows.Forms;

namespace HondanaSan
{
	public class BookTagingDataGridView : DragableDataGridView
	{
		public event EventHandler CurrentItemChanged;

		public BookTagingDataGridView()
		{
			this.InitializeComponent();
			this.VerticalScrollBar.MouseCaptureChanged += new EventHandler(this.VerticalScrollBar_MouseCaptureChanged);

		}

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.RowTemplate.Height = 21;
			this.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.BookTagingDataGridView_CellClick);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.BookTagingDataGridView_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Return is consumed here: the base OnKeyDown is not called for it.
			if (e.KeyData == Keys.Return)
			{
				if (this.CurrentItemChanged != null)
				{
					this.CurrentItemChanged(this, new EventArgs());
				}
			}
			else
			{
				base.OnKeyDown(e);
			}
		}

		private void BookTagingDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// A header click gives -1 for the row or column index, so header clicks neither select
			// a cell nor raise the event.
			if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
			// Monoは現在のセルのクリックを選択前に通知するので、修飾キーなしのクリックではWindowsと同じくそのセルを選択しておく
			if (Control.ModifierKeys == Keys.None) this[e.ColumnIndex, e.RowIndex].Selected = true;

			if (this.CurrentItemChanged != null)
			{
				this.CurrentItemChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Monoは結び付けた行の編集を始めないので、セルの値がすぐ行に書かれ、フィルタから外れる行(削除の印など)が確定の途中で消えてグリッドの行がずれる。
		/// Windowsと同じく、行を離れるまで値を行の編集に留める(一覧の切り替えと終了の時はMainFormが確定する)
		/// </summary>
		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			base.OnCellBeginEdit(e);
			System.ComponentModel.IEditableObject row = this.Rows[e.RowIndex].DataBoundItem as System.ComponentModel.IEditableObject;
			// Type.GetType("Mono.Runtime") is non-null only under Mono, so on .NET the grid keeps
			// its own row editing. The call is skipped when a handler has cancelled the edit or
			// the row is not an IEditableObject.
			if (Type.GetType("Mono.Runtime") != null && !e.Cancel && row != null) row.BeginEdit();
		}

		private void BookTagingDataGridView_KeyUp(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					this.Invalidate();
					break;
			}
		}

		private void VerticalScrollBar_MouseCaptureChanged(object sender, EventArgs e)
		{
			// Capture becomes false when the scroll bar drag ends, so the grid repaints once at
			// the end of a drag rather than on every move.
			if (!this.VerticalScrollBar.Capture)
			{
				this.Invalidate();
			}
		}
	}
}
