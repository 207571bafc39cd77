/*
 * Tab control that turns a mouse press followed by movement of more than DragDistance pixels into
 * a drag of the tab under the press point. With AutoDragSort on, it starts a Move drag-drop of the
 * TabPage, and a drop on another tab moves the page to that tab's index. With AutoDragSort off, it
 * only raises ItemDrag for the caller to handle. Left double clicks raise TabDoubleClick.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace HondanaSan
{
	/// <summary>
	/// DragableTabControl の概要の説明です｡
	/// </summary>
	public class DragableTabControl : BorderTabControl
	{
		#region [DragDistance] ドラッグ距離
		private int _dragDistance = 5;
		public int	DragDistance
		{
			get
			{
				return _dragDistance;
			}
			set
			{
				_dragDistance = value;
			}
		}
		#endregion

		#region [AutoDragSort] 自動ドラッグ動作有無
		bool _autoDragSort;
		public bool AutoDragSort
		{
			get
			{
				return _autoDragSort;
			}
			set
			{
				_autoDragSort = value;
			}
		}
		#endregion

		#region [_beginDragPoint] ドラッグ開始位置
		/// <summary>
		/// Point.Empty means no pending drag; it is set on mouse down and cleared on mouse up and
		/// once a drag begins, so one press starts at most one drag.
		/// </summary>
		private Point _beginDragPoint = Point.Empty;
		#endregion

		#region EventHandlers
		public event ItemDragEventHandler ItemDrag;
		public event EventHandler TabDoubleClick;
		#endregion
		public DragableTabControl()
		{
		}

		#region [OnMouseDown] マウスダウン
		//マウスダウン
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			_beginDragPoint = e.Location;
		}
		#endregion

		#region [OnMouseUp] マウスアップ
		//マウスアップ
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			_beginDragPoint = Point.Empty;
		}
		#endregion

		#region [OnMouseMove] マウス移動
		//マウス移動
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			if(_beginDragPoint != Point.Empty)
			{
				//来た距離を計算
				Point d = new Point(_beginDragPoint.X,_beginDragPoint.Y);
				d.Offset(-e.Location.X,-e.Location.Y);
				// Straight-line distance from the press point. Example: press at (10,10) and move
				// to (13,14): d is (-3,-4) and the length is 5, not greater than the default 5, so
				// no drag starts; at (14,14) the length is about 5.66 and the drag starts.
				double length = Math.Sqrt(d.X*d.X+d.Y*d.Y);
				//距離が一定数を超えたら
				if(length > DragDistance)
				{
					//該当するタブページを見つける
					TabPage tp = PointToTabPage(_beginDragPoint);
					// The tab is looked up from the press point, not the current position. A press
					// outside every tab keeps the point, and it is tested again on later moves.
					if(tp != null)
					{
						//動作
						if(AutoDragSort)
						{
							DoDragDrop(tp,DragDropEffects.Move);
						}
						else
						{
							if(ItemDrag != null)
								ItemDrag(this,new ItemDragEventArgs(e.Button,tp));
						}
						_beginDragPoint = Point.Empty;
					}
				}
			}
		}
		#endregion

		#region [OnDragOver] ドラッグ移動
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			base.OnDragOver (drgevent);

			// タブページのデータがあるか検索
			if(AutoDragSort)
			{
				// Move is accepted only when the source offers it and the data holds a TabPage;
				// otherwise Effect stays as the base left it.
				if( (drgevent.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move )
				{
					if(drgevent.Data.GetDataPresent(typeof(TabPage)))
					{
						drgevent.Effect = DragDropEffects.Move;
					}
				}
			}
		}
		#endregion

		#region [OnDragDrop] ドラッグドロップ
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop (drgevent);
			//自動では
			if(AutoDragSort)
			{
				//移動で
				if( (drgevent.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move )
				{
					//タブページのデータがあったら
					if(drgevent.Data.GetDataPresent(typeof(TabPage)))
					{
						//ロジックは同じ
						drgevent.Effect = DragDropEffects.Move;
						TabPage draggedPage = drgevent.Data.GetData(typeof(TabPage)) as TabPage;
						if(draggedPage != null)
						{
							//ポイントを算定
							Point pt = this.PointToClient(Cursor.Position);
							//ポイントからタブページに変換
							TabPage targetPage = PointToTabPage(pt);
							if(targetPage != null)
							{
								// The target index is read before the dragged page is removed.
								// Example: with pages A,B,C, dropping A on C gives index 2;
								// removal leaves B,C, and inserting at 2 gives B,C,A. Dropping C
								// on A gives index 0 and C,A,B. The dragged page is reselected if
								// it was selected.
								bool isSelect = (SelectedTab == draggedPage);
								int index = TabPages.IndexOf(targetPage);
								TabPages.Remove(draggedPage);
								TabPages.Insert(index,draggedPage);
								if(isSelect)
									SelectedTab = draggedPage;
								//ドラッグのエフェクトをまっねする
								drgevent.Effect = DragDropEffects.Move;
							}
						}
					}
				}
			}
		}
		#endregion

		#region [PointToTabPage] ポイントからタブページを検索
		// ポイントからTabPageを検索
		protected TabPage PointToTabPage(Point point)
		{
			// Returns the first page whose tab rectangle contains the client-coordinate point, or
			// null if none does.
			for(int i=0;i!=TabPages.Count;i++)
			{
				if(GetTabRect(i).Contains(point))
				{
					return TabPages[i];
				}
			}
			return null;
		}
		#endregion

		#region [WndProc] メッセージコントロール
		protected override void WndProc(ref Message m)
		{
			// Raised for any left double click the control receives, without checking which tab
			// was hit; the message still goes to the base afterwards.
			const	int WM_LBUTTONDBLCLK=0x203;
			switch(m.Msg)
			{
				case	WM_LBUTTONDBLCLK:
					if(TabDoubleClick != null)
						TabDoubleClick(this,new EventArgs());
					break;
			}
			base.WndProc (ref m);
		}
		#endregion
	}
}
