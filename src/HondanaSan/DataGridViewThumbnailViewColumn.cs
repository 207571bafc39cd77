/*
 * Defines a grid column whose cells are DataGridViewThumbnailViewCell instances. Its image and
 * thumbnail properties read and write the cell template, which the cells consult while painting.
 * Cells only enlarge the column and rows to fit thumbnails. ResetColumnRect sets them back to the
 * placeholder size when thumbnails are switched off or the last row is removed. The column
 * remembers the grid it belongs to so it listens to RowsRemoved on that grid alone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PictureViewer;

namespace HondanaSan
{
    /// <summary>
    /// DataGridViewImageColumnと同様だが、サムネイルが表示できる。
    /// </summary>
    public class DataGridViewThumbnailViewColumn : DataGridViewColumn
    {
        /// <summary>
        /// Pixels added to image width and height for column width and row height, matching the
        /// 1-pixel inset per side where cells draw.
        /// </summary>
        public static readonly int ImageOffset = 2;

        /// <summary>CellTemplateにDataGridViewThumbnailViewCellをセットする。</summary>
        public DataGridViewThumbnailViewColumn()
            : base(new DataGridViewThumbnailViewCell())
        { }

        /// <summary>DataGridViewThumbnailViewCellを取得する。</summary>
        public DataGridViewThumbnailViewCell DataGridViewThumbnailViewCell
        {
            get { return (DataGridViewThumbnailViewCell)CellTemplate; }
        }

        #region プロパティ
        /// <summary>サムネイルを表示するかどうか。このプロパティが変更されるとリストは再描画する。</summary>
        [DefaultValue(true), Browsable(true)]
        public bool EnableThumbnail
        {
            get
            {
                return DataGridViewThumbnailViewCell.EnableThumbnail;
            }
            set
            {
                // The value is stored on the template, which is what cells read. Turning
                // thumbnails off shrinks the column and rows to the placeholder size. Turning them
                // on repaints the column so loads start. With no grid yet, only the value is
                // stored.
                DataGridViewThumbnailViewCell.EnableThumbnail = value;
                if (DataGridView != null)
                {
                    if (!EnableThumbnail)
                    {
                        ResetColumnRect();
                    }
                    else
                    {
                        DataGridView.InvalidateColumn(Index);
                    }
                }
            }
        }

        /// <summary>項目が有効なとき、または、Pathの項目が空のときに表示する画像。</summary>
        [DefaultValue(null), Browsable(true)]
        public Image EnableImage
        {
            get { return DataGridViewThumbnailViewCell.EnableImage; }
            set { DataGridViewThumbnailViewCell.EnableImage = value; }
        }

        /// <summary>項目が無効なとき、または、Pathが項目にないときに表示する画像。</summary>
        [DefaultValue(null), Browsable(true)]
        public Image DisableImage
        {
            get { return DataGridViewThumbnailViewCell.DisableImage; }
            set { DataGridViewThumbnailViewCell.DisableImage = value; }
        }

        /// <summary>読込みに失敗したときに表示するエラー画像。</summary>
        [DefaultValue(null), Browsable(true)]
        public Image ErrorImage
        {
            get { return DataGridViewThumbnailViewCell.ErrorImage; }
            set { DataGridViewThumbnailViewCell.ErrorImage = value; }
        }

        /// <summary>デフォルトのエラー画像。</summary>
        public Image DefaultErrorImage
        {
            get { return DataGridViewThumbnailViewCell.DefaultErrorImage; }
        }
        #endregion プロパティ

        /// <summary>DataGridViewThumbnailViewCellのインスタンスを指定されたか確認します。</summary>
        public override DataGridViewCell CellTemplate
        {
            set
            {
                // Only a DataGridViewThumbnailViewCell or a type derived from it passes. Null is
                // allowed through to the base.
                if (value != null && !typeof(DataGridViewThumbnailViewCell).IsAssignableFrom(value.GetType()))
                {
                    throw new InvalidCastException("CellTemplateはDataGridViewThumbnailViewCellでなくてはなりません。");
                }

                base.CellTemplate = value;
            }
            get
            {
                return base.CellTemplate;
            }
        }

        /// <summary>
        /// The grid this column last subscribed to. It is kept so the handler can be removed when
        /// the column moves to another grid or is taken out.
        /// </summary>
        private DataGridView _dataGridView;
        /// <summary>DataGridViewにこの列が入ったとき</summary>
        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();

            // イベント解除
            if (_dataGridView != null)
            {
                // The handler is detached first so the previous grid no longer resizes this
                // column.
                _dataGridView.RowsRemoved -= new DataGridViewRowsRemovedEventHandler(_dataGridView_RowsRemoved);
            }

            _dataGridView = DataGridView;

            // イベント登録
            if (_dataGridView != null)
            {
                _dataGridView.RowsRemoved += new DataGridViewRowsRemovedEventHandler(_dataGridView_RowsRemoved);
            }
        }

        private void _dataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // Painting only enlarges sizes, so once the grid is empty the width and heights are
            // reset from the placeholder images.
            if (_dataGridView.Rows.Count == 0)
            {
                ResetColumnRect();
            }
        }

        /// <summary>列の幅を画像に合わせる。</summary>
        public void ResetColumnRect()
        {
            // EnableImage is tried first, then DisableImage, then DefaultErrorImage, which is never
            // null, so image always has a size.
            Image image = EnableImage != null ? EnableImage : DisableImage != null ? DisableImage : DefaultErrorImage;
            // Width is set outright, so it can shrink: a 16-pixel-wide EnableImage gives 18.
            Width = image.Width + ImageOffset;
            if (_dataGridView != null)
            {
                // Every row gets the larger of image height plus ImageOffset and the template row
                // height. For example, a 16-pixel image with a 22-pixel template row gives 22.
                int h = image.Height + ImageOffset > _dataGridView.RowTemplate.Height ? image.Height + ImageOffset : _dataGridView.RowTemplate.Height;
                foreach (DataGridViewRow row in _dataGridView.Rows)
                {
                    row.Height = h;
                }
            }
        }
    }
}
