/*
 * Draws a grid cell whose value is an image path. Painting shows a placeholder image taken from
 * the owning column and starts a ThumbnailImageViewItem load for this cell; the item repaints the
 * cell when its image or state changes. Loads are staggered down the rows: a row starts only once
 * the row above has finished or is off screen. No loads start while an arrow key is held in the
 * focused grid. Each paint grows the column width and row height to fit the shown image plus the
 * column's ImageOffset, and the placeholder and error images come from the column, which reads
 * them from its cell template.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PictureViewer;

namespace HondanaSan
{
    /// <summary>
    /// DataGridViewImageCellと同様だが、
    /// 画像をファイルのパスから表示できる＆非同期で表示（ThumbnailViewのみ）できる。
    /// 全角文字での入力不可。
    /// ドラッグアンドドロップ不可。編集不可。
    /// </summary>
    public class DataGridViewThumbnailViewCell : DataGridViewTextBoxCell
    {
        /// <summary>編集タイプ。編集できないのでnullを返す。</summary>
        public override Type EditType
        {
            // Returning null gives the grid no editing control type for this cell, so it never
            // enters edit mode.
            get { return null; }
        }

        /// <summary>
        /// Shared by every cell and used whenever no ErrorImage is set.
        /// </summary>
        private static readonly Image _defaultErrorImage = SystemIcons.Error.ToBitmap();
        private bool _enableThumbnail = true;
        private Image _enableImage;
        private Image _disableImage;
        private Image _errorImage;
        /// <summary>
        /// The loader for this cell. It is null until a load is allowed, and the shared
        /// ThumbnailImageViewItem.Empty when the path was empty at that moment. Otherwise it is an
        /// item created for this cell. Other cells in the column read it to decide their own load
        /// order.
        /// </summary>
        private ThumbnailImageViewItem _thumbnailImageViewItem;

        /// <summary>DataGridViewThumbnailViewColumnを取得する。</summary>
        public DataGridViewThumbnailViewColumn DataGridViewThumbnailViewColumn
        {
            get
            {
                return (DataGridViewThumbnailViewColumn)OwningColumn;
            }
        }

        #region プロパティ
        /// <summary>サムネイルを表示するかどうか。</summary>
        public bool EnableThumbnail
        {
            get { return _enableThumbnail; }
            set
            {
                if (_enableThumbnail != value)
                {
                    _enableThumbnail = value;
                }
            }
        }

        /// <summary>項目が有効なとき、または、Pathの項目が空のときに表示する画像。</summary>
        public Image EnableImage
        {
            get { return _enableImage; }
            set
            {
                if (_enableImage != value)
                {
                    _enableImage = value;
                }
            }
        }

        /// <summary>項目が無効なとき、または、Pathが項目にないときに表示する画像。</summary>
        public Image DisableImage
        {
            get { return _disableImage; }
            set
            {
                if (_disableImage != value)
                {
                    _disableImage = value;
                }
            }
        }

        /// <summary>読込みに失敗したときに表示するエラー画像。</summary>
        public Image ErrorImage
        {
            get
            {
                return _errorImage;
            }
            set
            {
                if (_errorImage != value)
                {
                    _errorImage = value;
                }
            }
        }

        /// <summary>デフォルトのエラー画像。</summary>
        public Image DefaultErrorImage
        {
            get
            {
                if (ErrorImage != null)
                {
                    return ErrorImage;
                }
                else
                {
                    // Never null, so callers can always take its size.
                    return _defaultErrorImage;
                }
            }
        }
        #endregion プロパティ

        /// <summary>情報をコピーしたDataGridViewThumbnailViewCellを返す</summary>
        public override object Clone()
        {
            // The loader item is not copied, so a clone starts with no thumbnail and loads its own
            // on first paint.
            DataGridViewThumbnailViewCell cell = base.Clone() as DataGridViewThumbnailViewCell;
            cell.EnableThumbnail = EnableThumbnail;
            cell.DisableImage = DisableImage;
            cell.EnableImage = EnableImage;
            cell.ErrorImage = ErrorImage;
            return cell;
        }

        /// <summary>セルを描画する。</summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The base paints only the background, border and selection, so the path text is not
            // drawn under the image.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.SelectionBackground);
            // The image area is inset by 1 pixel on each side, which matches the 2-pixel
            // ImageOffset added to width and height below. The starting image is the column's
            // EnableImage when the path is non-empty, and its DisableImage otherwise.
            try
            {
                // 描画領域
                Rectangle rect = new Rectangle(cellBounds.X + 1, cellBounds.Y + 1, cellBounds.Width - 2, cellBounds.Height - 2);

                // 画像のパス
                string path = value as string;

                // カラム
                DataGridViewThumbnailViewColumn column = (DataGridViewThumbnailViewColumn)OwningColumn;

                // 行
                DataGridViewRow row = OwningRow;

                // 描画する画像
                Image image = !string.IsNullOrEmpty(path) ? column.EnableImage : column.DisableImage;

                // With thumbnails off, only the placeholder is drawn and no load is started.
                if (column.EnableThumbnail)
                {
                    // Read once so all the checks below agree; it is false while an arrow key is
                    // held in the focused grid.
                    bool createImage = this.IsCreateImage;
                    int scrollRow = this.DataGridView.FirstDisplayedScrollingRowIndex;
                    // If the first displayed row has no loader yet, it is repainted so the
                    // top-down chain of loads restarts at the top of the view. For example, after
                    // scrolling to row 50, a paint of row 53 invalidates row 50.
                    if (row.Index != scrollRow
                        && scrollRow < DataGridView.Rows.Count
                        && ((DataGridViewThumbnailViewCell)DataGridView.Rows[scrollRow].Cells[column.Index])._thumbnailImageViewItem == null)
                    {
                        if (createImage)
                        {
                            this.DataGridView.InvalidateRow(scrollRow);
                        }
                    }

                    ThumbnailImageViewItem item = _thumbnailImageViewItem;
                    if (item == null)
                    {
                        // A loader is created only when IsCreatableImageRow allows it; otherwise
                        // the cell keeps the placeholder until a later paint. An empty path stores
                        // the shared Empty marker, so this row counts as done for the row below.
                        if (createImage && IsCreatableImageRow(row.Index))
                        {
                            if (!string.IsNullOrEmpty(path))
                            {
                                item = new ThumbnailImageViewItem(this);
                                item.Path = path;
                                item.CreateImage(false);
                            }
                            else
                            {
                                item = ThumbnailImageViewItem.Empty;
                            }
                            _thumbnailImageViewItem = item;
                        }
                    }

                    // The cell value changed after the loader was made. Empty is shared by every
                    // cell, so it is never given a path; a fresh item replaces it instead. A real
                    // item is reused and reloaded. When both the old and new paths are empty,
                    // nothing happens.
                    if (item != null && item.Path != path)
                    {
                        if (!string.IsNullOrEmpty(item.Path) || !string.IsNullOrEmpty(path))
                        {
                            if (createImage)
                            {
                                if (item == ThumbnailImageViewItem.Empty)
                                {
                                    item = new ThumbnailImageViewItem(this);
                                    item.Path = path;
                                    _thumbnailImageViewItem = item;
                                }
                                else
                                {
                                    item.Path = path;
                                }
                                item.CreateImage(false);
                            }
                        }
                    }

                    // A loaded image wins and an Error state shows the column's error image. While
                    // loading, the placeholder stays.
                    if (item != null)
                    {
                        if (item.Image != null)
                        {
                            image = item.Image;
                        }
                        else if (item.State == ImageViewItemState.Error)
                        {
                            image = column.DefaultErrorImage;
                        }
                    }

                    // For the Empty marker, or an image at most 17 pixels tall, the next row is
                    // repainted so its own load can start. The bound admits one row past the
                    // visible range: with first displayed row 10 and 5 displayed rows, rows up to
                    // 15 qualify. A non-null Tag on the next cell skips this.
                    if (item == ThumbnailImageViewItem.Empty || (item != null && item.Image != null && item.Image.Height <= 17))
                    {
                        int nextRow = row.Index + 1;
                        if (nextRow <= DataGridView.FirstDisplayedScrollingRowIndex + DataGridView.DisplayedRowCount(true)
                            && nextRow < DataGridView.Rows.Count
                            && (DataGridView.Rows[nextRow].Cells[OwningColumn.Index]).Tag == null)
                        {
                            DataGridView.InvalidateCell(OwningColumn.Index, nextRow);
                        }
                    }
                }

                // Covers a column with neither EnableImage nor DisableImage set.
                if (image == null)
                {
                    image = column.DefaultErrorImage;
                }

                // Width only grows here: a 120-pixel image in a 100-pixel column gives 122, while
                // a 50-pixel image leaves 100. ResetColumnRect on the column can shrink it again.
                int w = image.Width + DataGridViewThumbnailViewColumn.ImageOffset > column.Width ? image.Width + DataGridViewThumbnailViewColumn.ImageOffset : column.Width;
                if (w != column.Width)
                {
                    column.Width = w;
                }

                // Row height likewise only grows, to the image height plus ImageOffset.
                int h = image.Height + DataGridViewThumbnailViewColumn.ImageOffset > row.Height ? image.Height + DataGridViewThumbnailViewColumn.ImageOffset : row.Height;
                row.Height = h;

                CenterDrawImage(graphics, image, rect);
            }
            catch { }
        }

        /// <summary>
        /// Several rows may start loading: the first row, the first displayed row, and a row whose
        /// previous row is off screen. A row whose previous row has the Empty marker, has an image,
        /// or is not Loading may also start. A visible previous row with no loader yet, or one
        /// still Loading without an image, blocks it, so loads run one after another down the view.
        /// </summary>
        private bool IsCreatableImageRow(int rowIndex)
        {
            if (0 >= rowIndex)
            {
                // 最初の行なので常に描画
                return true;
            }
            else if (DataGridView.FirstDisplayedScrollingRowIndex == rowIndex)
            {
                // スクロールしている最初の行に表示しているのは先頭行なので常に描画
                return true;
            }
            else
            {
                DataGridViewRow previousRow = DataGridView.Rows[rowIndex - 1];
                if (!previousRow.Displayed)
                {
                    // 前の行が画面内に表示されていないので描画する
                    return true;
                }
                else
                {
                    ThumbnailImageViewItem item = ((DataGridViewThumbnailViewCell)previousRow.Cells[OwningColumn.Index])._thumbnailImageViewItem;
                    if (item != null)
                    {
                        if (item == ThumbnailImageViewItem.Empty)
                        {
                            // 過去に描画済かつ画像を持っていないので、描画できる
                            return true;
                        }
                        else if (item.Image != null || item.State != ImageViewItemState.Loading)
                        {
                            // 読込みが終了したので描画できる
                            return true;
                        }

                        // 前の行が読込み中なので描画しない
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the Win32 keyboard state, where the high bit 0x80 of a key's byte means the key is
        /// down. Returns false only when the grid has focus and an arrow key is held, so moving
        /// through rows with a held arrow does not start a load for each row passed.
        /// </summary>
        private bool IsCreateImage
        {
            get
            {
                byte[] states = new byte[256];
                NativeMethods.GetKeyboardState(states);
                if (this.DataGridView.Focused)
                {
                    if ((states[(int)Keys.Down] & 0x80) != 0 || (states[(int)Keys.Up] & 0x80) != 0 || (states[(int)Keys.Left] & 0x80) != 0 || (states[(int)Keys.Right] & 0x80) != 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Fits the image inside rect and keeps its aspect ratio by using the smaller scale factor,
        /// or the other one if that is zero; it can scale up as well as down. Example: rect 100x50
        /// and a 200x200 image give ws 0.5 and hs 0.25. The scale is 0.25, the drawing is 50x50,
        /// and the offsets are X 25 and Y 0.
        /// </summary>
        private void CenterDrawImage(Graphics g, Image image, Rectangle rect)
        {
            float scale;
            float ws = (float)rect.Width / (float)image.Size.Width;
            float hs = (float)rect.Height / (float)image.Size.Height;
            if (ws < hs)
            {
                scale = ws != 0.0 ? ws : hs;
            }
            else
            {
                scale = hs != 0.0 ? hs : ws;
            }

            PointF center = new PointF()
            {
                X = rect.Width / 2 - image.Size.Width * scale / 2,
                Y = rect.Height / 2 - image.Size.Height * scale / 2
            };

            var oldTransform = g.Transform;

            // Matrix operations prepend by default, so points are first moved by the centring
            // offset, then scaled, then moved to the rect. Dividing the offset by scale turns
            // pixels into image units before scaling.
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
            matrix.Translate(rect.X, rect.Y);
            matrix.Scale(scale, scale);
            matrix.Translate(center.X / scale, center.Y / scale);
            g.Transform = matrix;

            g.DrawImage(image, new Rectangle(0, 0, image.Size.Width, image.Size.Height));

            // The caller's transform is restored so later drawing on the same Graphics is not
            // scaled or shifted.
            g.Transform = oldTransform;
            matrix.Dispose();
            oldTransform.Dispose();
        }
    }
}
