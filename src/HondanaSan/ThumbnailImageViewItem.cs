/*
 * Loads a thumbnail for one grid cell and asks the grid to repaint that cell whenever the item's
 * image or state changes. This is how a finished background load reaches the screen. The shared
 * Empty instance has no cell and no handler, and marks a cell whose path was empty.
 */
using System.ComponentModel;
using System.Windows.Forms;
using PictureViewer;

namespace HondanaSan
{
    /// <summary>
    /// 非同期ImageViewItem
    /// <seealso cref="ImageViewItem"/>
    /// </summary>
    public class ThumbnailImageViewItem : ImageViewItem
    {
        private DataGridViewCell _cell;

        /// <summary>セル</summary>
        public DataGridViewCell Cell
        {
            get
            {
                return _cell;
            }
            set
            {
                if (_cell != value)
                {
                    _cell = value;
                }
            }
        }

        /// <summary>自分が空の場合を表すオブジェクトを返す。</summary>
        public static ThumbnailImageViewItem Empty = new ThumbnailImageViewItem();

        /// <summary>
        /// Used only for Empty, so that marker never invalidates any cell.
        /// </summary>
        private ThumbnailImageViewItem() { }

        /// <summary>コンストラクタ</summary>
        public ThumbnailImageViewItem(DataGridViewCell cell)
        {
            Cell = cell;
            this.PropertyChanged += new PropertyChangedEventHandler(MyPropertyChanged);
        }

        /// <summary>プロパティが変更したとき</summary>
        private void MyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "State":
                case "Image":
                    // CreateImage is called from cell painting on the UI thread, so its captured
                    // context delivers these notifications on that thread. A cell already removed
                    // from its grid is skipped.
                    if (Cell != null && Cell.DataGridView != null)
                    {
                        Cell.DataGridView.InvalidateCell(Cell);
                    }
                    break;
            }
        }
    }
}
