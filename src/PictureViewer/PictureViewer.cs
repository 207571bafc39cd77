/*
 * A user control that paints one image with its own pan, zoom and rotation, and steps through a
 * list of image URLs. Loading is handed to an ImageViewItem: setting Url or LoadIndex passes it a
 * path, and its state, image and progress events come back here to pick which picture Draw paints
 * (the image, a loading picture or an error picture) and to re-raise LoadProgressChanged and
 * LoadCompleted. Mouse drags, the wheel and a hover toolbar change ImagePosition, ImageAngle and
 * ImageScale, whose setters invalidate so Draw rebuilds the transform on each paint. BeginInit and
 * EndInit bracket groups of changes; Draw paints nothing in between, and EndInit queues a repaint.
 * Animated pictures run on ImageAnimator, whose frame callbacks are posted back to the
 * synchronization context captured in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Threading;

namespace PictureViewer
{
    /// <summary>
    /// 画像閲覧クラス
    /// </summary>
    public partial class PictureViewer
        : UserControl
        , ISupportInitialize
    {
        /// <summary>
        /// The loader that holds the displayed image and its path; Image, Url, NeedDisposeImage and
        /// the load events all go through it, and its state reaches _state only through
        /// ImageViewItem_StateChanged.
        /// </summary>
        ImageViewItem _imageViewItem = new ImageViewItem();
        /// <summary>
        /// Last file path picked in the save or open dialog; both dialogs start from it, and empty
        /// means none yet.
        /// </summary>
        private string _saveFileName = "";
        private double _imageScale = 1.0;
        /// <summary>
        /// Where the image's top-left corner would sit at scale 1 and angle 0; Draw scales and
        /// rotates around the image centre, which ends up at this point plus half the image size.
        /// </summary>
        private PointF _imagePosition = new PointF();
        bool _isToolBar = true;
        /// <summary>
        /// Screen coordinates from Cursor.Position, not client ones, so a drag keeps working after
        /// the pointer leaves the control.
        /// </summary>
        Point _preMousePosition = new Point();
        /// <summary>
        /// Index into _urlList of the URL being shown, or -1 when none; only the LoadIndex setter
        /// changes it.
        /// </summary>
        int _loadIndex = -1;
        List<string> _urlList = new List<string>();
        /// <summary>
        /// While true, Draw paints nothing and the resize handler only records the size; set by
        /// BeginInit, cleared by EndInit.
        /// </summary>
        bool _initializing;
        /// <summary>
        /// Captured in the constructor and used by BeginInvokeCall to bring ImageAnimator callbacks
        /// back onto this thread.
        /// </summary>
        SynchronizationContext _synchronizationContext = null;

        Image _loadingImage = null;
        Image _errorImage = null;
        
        bool _smoothing = false;
        /// <summary>
        /// These two flags decide whether ErrorImage and LoadingImage dispose the picture they
        /// replace, including when the control is disposed.
        /// </summary>
        bool _needDisposeErrorImage = false;
        bool _needDisposeLoadingImage = false;

        /// <summary>
        /// Radians; Draw converts to degrees for Matrix.Rotate.
        /// </summary>
        double _imageAngle = 0;

        EnumLocationMode _locationMode = EnumLocationMode.Free;
        /// <summary>
        /// Size before the latest resize, read by the ScaleFit branch of the resize handler to
        /// measure the change.
        /// </summary>
        Size _preSize = new Size();
        bool _waitOnLoad = false;
        /// <summary>
        /// Selects what Draw paints: ErrorImage for Error, LoadingImage for Loading, and the
        /// transformed Image otherwise.
        /// </summary>
        ImageViewItemState _state = ImageViewItemState.Normal;

        /// <summary>
        /// Backing delegates for the public events near the end of the class; their add and remove
        /// accessors forward here so the control can raise them itself.
        /// </summary>
        event AsyncCompletedEventHandler LoadCompletedEvent;
        event ProgressChangedEventHandler LoadProgressChangedEvent;
        event EventHandler LoadIndexChangedEvent;
        event EventHandler UrlListChangedEvent;
        

        public enum EnumViewerMode
        {
            Move,       //移動モード
            Rotate      //回転モード
        }

        public enum EnumLocationMode
        {
            Free,           //ロケーションの初期化をおこなわない
            ScaleFit,       //枠のサイズに合わせて、倍率を変更する
            Fit,            //枠内に全体を表示する
        }

        public PictureViewer()
        {
            // Double buffering with all painting in WM_PAINT keeps drag and animation redraws from
            // flickering.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // The wheel handler is attached right after the designer code, next to the Disposed
            // handler that releases the images.
            InitializeComponent();
            //イベント追加
            MouseWheel += new MouseEventHandler(pictureBox1_MouseWheel);
            Disposed += new EventHandler(pictureBox1_Disposed);
            toolStripButton_Move.Checked = true;
            // Going through the LocationMode setter ticks the matching menu item, which the
            // field's default alone would not.
            LocationMode = EnumLocationMode.Free;
            // These item events drive the state, redraws and animation; see the handlers at the
            // end of the class.
            _imageViewItem.LoadProgressChanged += new ProgressChangedEventHandler(ImageViewItem_LoadProgressChanged);
            _imageViewItem.LoadCompleted += new AsyncCompletedEventHandler(ImageViewItem_LoadCompleted);
            _imageViewItem.StateChanged += new EventHandler(ImageViewItem_StateChanged);
            _imageViewItem.ImageChanged += new EventHandler(ImageViewItem_ImageChanged);
            _imageViewItem.ImageChanging += new EventHandler(ImageViewItem_ImageChanging);
            // List changes and index changes both refresh the toolbar arrows and counter through
            // the same handler.
            UrlListChangedEvent += new EventHandler(PictureViewer_UrlListChanged);
            LoadIndexChangedEvent += new EventHandler(PictureViewer_UrlListChanged);
            // Frame callbacks are posted to this context; if it is null, BeginInvokeCall's catch
            // swallows the failure and animation frames are not drawn.
            _synchronizationContext = SynchronizationContext.Current;
        }

        void pictureBox1_Disposed(object sender, EventArgs e)
        {
            // Clearing the three images through their setters stops their animation and lets the
            // NeedDispose flags decide whether each is disposed.
            Image = null;
            ErrorImage = null;
            LoadingImage = null;
        }

        /// <summary>
        /// Explicit implementation, so code inside the class casts this to ISupportInitialize;
        /// calls are not counted, so the first EndInit ends suppression however many BeginInit
        /// calls came before.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
            _initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            _initializing = false;
            // Queues a paint so the values changed while painting was suppressed get drawn.
            Invalidate();
        }

        [System.ComponentModel.DefaultValue(ImageViewItemState.Normal)]
        [Browsable(true)]
        public ImageViewItemState State
        {
            get { return _state; }
            // Set from ImageViewItem_StateChanged; setting it by hand also changes which picture
            // Draw paints until the next state change.
            set
            {
                _state = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 表示する画像
        /// </summary>
        [Browsable(true)]
        public Image Image
        {
            get { return _imageViewItem.Image; }
            // Forwarded to the loader; animation and redraw follow from its ImageChanging and
            // ImageChanged events rather than from this setter.
            set
            {
                _imageViewItem.Image = value;
            }
        }

        /// <summary>
        /// エラー画像
        /// </summary>
        [Browsable(true)]
        public Image ErrorImage
        {
            get { return _errorImage; }
            set
            {
                // Reassigning the same picture does nothing, so it is neither stopped nor
                // disposed.
                if (_errorImage != value)
                {
                    // Animation stops before a possible Dispose, so ImageAnimator is not left
                    // holding a disposed image.
                    SetAnimate(_errorImage, ErrorImage_FrameChanged, false);
                    if (_errorImage != null && _needDisposeErrorImage)
                    {
                        _errorImage.Dispose();
                    }
                    _errorImage = value;
                    SetAnimate(_errorImage, ErrorImage_FrameChanged, true);
                    // Redraws only when the error picture is the one on screen.
                    if (_state == ImageViewItemState.Error)
                    {
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// 読み込み中表示画像
        /// </summary>
        [Browsable(true)]
        public Image LoadingImage
        {
            get { return _loadingImage; }
            set
            {
                // Same rules as ErrorImage, with Loading as the state that triggers a redraw.
                if (_loadingImage != value)
                {
                    SetAnimate(_loadingImage, LoadingImage_FrameChanged, false);
                    if (_loadingImage != null && _needDisposeLoadingImage) 
                    {
                        _loadingImage.Dispose();
                    }
                    _loadingImage = value;
                    SetAnimate(_loadingImage, LoadingImage_FrameChanged, true);
                    if (_state == ImageViewItemState.Loading)
                    {
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// 画像を滑らかにするかどうか(trueのとき画像を滑らかにする。)
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        public bool Smoothing
        {
            get { return _smoothing; }
            set
            {
                _smoothing = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 画像の倍率
        /// </summary>
        [DefaultValue(1.0)]
        [Browsable(true)]
        public double ImageScale
        {
            get { return _imageScale; }
            set
            {
                // No range check here; the value goes straight to Matrix.Scale, while ScaleFit
                // resizes multiply it and Fit overwrites it at paint.
                _imageScale = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 画像の角度
        /// </summary>
        [DefaultValue(0)]
        [Browsable(true)]
        public double ImageAngle
        {
            get { return _imageAngle; }
            set
            {
                // Radians, matching the drag handler; Fit mode resets it to 0 at every paint.
                _imageAngle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 画像の位置
        /// </summary>
        [Browsable(true)]
        public PointF ImagePosition
        {
            get { return _imagePosition; }
            set
            {
                // In Fit mode Draw overwrites this at every paint.
                _imagePosition = value;
                Invalidate();
            }
        }

        /// <summary>
        /// ツールバーの表示/非表示
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        public bool IsToolBar
        {
            get { return _isToolBar; }
            set
            {
                // Turning it off hides the toolbar at once; turning it on shows nothing until the
                // next MouseHover.
                _isToolBar = value;
                if (!_isToolBar)
                {
                    toolStrip1.Visible = false;
                }
            }
        }

        /// <summary>
        /// 保存の有効/無効
        /// </summary>
        [Browsable(true)]
        public bool IsSave
        {
            // This and the following switches read and write the toolbar items' Enabled state
            // directly, so no separate field can drift from the UI.
            get { return toolStripButton_Save.Enabled; }
            set
            {
                toolStripButton_Save.Enabled = value;
            }
        }

        /// <summary>
        /// 開くの有効/無効
        /// </summary>
        [Browsable(true)]
        public bool IsOpen
        {
            get { return toolStripButton_Open.Enabled; }
            set
            {
                toolStripButton_Open.Enabled = value;
            }
        }

        /// <summary>
        /// コピーの有効/無効
        /// </summary>
        [Browsable(true)]
        public bool IsCopy
        {
            get { return toolStripDropDownButton_Copy.Enabled; }
            set
            {
                toolStripDropDownButton_Copy.Enabled = value;
            }
        }

        /// <summary>
        /// 印刷の有効/無効
        /// </summary>
        [Browsable(true)]
        public bool IsPrint
        {
            get { return toolStripButton_Print.Enabled; }
            set
            {
                toolStripButton_Print.Enabled = value;
            }
        }

        /// <summary>
        /// ロケーションの有効/無効
        /// </summary>
        [Browsable(true)]
        public bool IsLocation
        {
            get { return ToolStripDropDownButton_Location.Enabled; }
            set
            {
                ToolStripDropDownButton_Location.Enabled = value;
            }
        }

        /// <summary>
        /// 操作モード
        /// </summary>
        [Browsable(true)]
        public EnumViewerMode ViewerMode
        {
            get
            {
                // The mode lives only in the two check states; Rotate is reported whenever the
                // Move button is unchecked.
                if (toolStripButton_Move.Checked) return EnumViewerMode.Move;
                return EnumViewerMode.Rotate;
            }
            set
            {
                switch (value)
                {
                    case EnumViewerMode.Move:
                    // Any value outside the enum falls back to Move.
                    default:
                        toolStripButton_Move.Checked = true;
                        toolStripButton_Rotate.Checked = false;
                        break;
                    case EnumViewerMode.Rotate:
                        toolStripButton_Move.Checked = false;
                        toolStripButton_Rotate.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// ロケーションのモード
        /// </summary>
        [Browsable(true)]
        public EnumLocationMode LocationMode
        {
            get { return _locationMode; }
            set
            {
                _locationMode = value;
                // All three items are cleared first so exactly one stays checked for the three
                // named values; any other value leaves none checked.
                toolStripMenuItem_Free.Checked = false;
                toolStripMenuItem_ScaleFit.Checked = false;
                toolStripMenuItem_Fit.Checked = false;
                switch (value)
                {
                    case EnumLocationMode.Free: toolStripMenuItem_Free.Checked = true; break;
                    case EnumLocationMode.ScaleFit: toolStripMenuItem_ScaleFit.Checked = true; break;
                    case EnumLocationMode.Fit: toolStripMenuItem_Fit.Checked = true; break;
                }
                // Fit takes effect at paint time, because Draw recomputes position, scale and
                // angle from the current sizes.
                Invalidate();
            }
        }

        /// <summary>
        /// 読み込み中に画像表示をおこなうかどうか
        /// </summary>
        [Browsable(true)]
        public bool WaitOnLoad
        {
            get { return _waitOnLoad; }
            // Passed to CreateImage whenever Url is set; LoadAsync ignores it and always passes
            // false.
            set { _waitOnLoad = value; }
        }

        [Browsable(false)]
        public bool NeedDisposeImage
        {
            get { return _imageViewItem.NeedDisposeImage; }
            set { _imageViewItem.NeedDisposeImage = value; }
        }
        [Browsable(false)]
        public bool NeedDisposeErrorImage
        {
            get { return _needDisposeErrorImage; }
            set { _needDisposeErrorImage = value; }
        }
        [Browsable(false)]
        public bool NeedDisposeLoadingImage
        {
            get { return _needDisposeLoadingImage; }
            set { _needDisposeLoadingImage = value; }
        }

        /// <summary>
        /// URLのリスト
        /// </summary>
        [Browsable(false)]
        public IEnumerable<string> UrlList
        {
            // The live list, not a copy, so later inserts and clears show through.
            get { return _urlList; }
        }

        /// <summary>
        /// 表示している画像のURL
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public string Url
        {
            get { return _imageViewItem.Path; }
            set
            {
                // Path is set before CreateImage, which loads from it; changing Url alone leaves
                // LoadIndex where it is.
                _imageViewItem.Path = value;
                _imageViewItem.CreateImage(WaitOnLoad);
            }
        }

        /// <summary>
        /// URLリストに設定されたものをShowImageのように表示する
        /// </summary>
        [Browsable(false)]
        [DefaultValue(-1)]
        public int LoadIndex
        {
            get { return _loadIndex; }
            set
            {
                // Wraps around: with three URLs, 3 becomes 0 and -1 becomes 2, which is how Front
                // and Back cycle. With an empty list every value ends as -1.
                if (value >= _urlList.Count) value = (_urlList.Count > 0) ? 0 : -1;
                if (value < 0) value = _urlList.Count - 1;
                // An unchanged index neither reloads nor raises LoadIndexChanged.
                if (_loadIndex != value)
                {
                    _loadIndex = value;
                    if (_loadIndex >= 0)
                        Url = _urlList[_loadIndex];
                    else Url = null;
                    if (LoadIndexChangedEvent != null) LoadIndexChangedEvent(this, new EventArgs());
                }
            }
        }

        void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // Draw takes its sizes and centre from the control's own Width and Height.
            Draw(e.Graphics, Bounds);
        }

        void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Draw(e.Graphics, e.PageBounds);
            // The whole picture goes on one page.
            e.HasMorePages = false;
        }

        void pictureBox1_Resize(object sender, EventArgs e)
        {
            // ScaleFit keeps the picture in proportion to the control; during BeginInit and
            // EndInit the else branch only records the size.
            if (_locationMode == EnumLocationMode.ScaleFit && !_initializing)
            {
                var pre_size = _preSize;
                _preSize = Size;
                ISupportInitialize i = this;
                // Suppresses painting while ImagePosition and ImageScale change; EndInit queues
                // one repaint.
                i.BeginInit();
                /* 画像の原点を左上から画像の中心に移す */
                var point = ImagePosition;
                // Shifting by half the growth keeps the image centre at the same offset from the
                // control centre: growing from 400x300 to 800x600 moves it by (200, 150). On the
                // first resize _preSize is still 0x0, so the shift is half the whole size.
                point.X += (float)(Width - pre_size.Width) / 2;
                point.Y += (float)(Height - pre_size.Height) / 2;
                ImagePosition = point;
                /* 縦横倍率を計算して、倍率を再設定 */
                var wscale = (double)Width / pre_size.Width;
                var hscale = (double)Height / pre_size.Height;
                // The scale follows the shorter side: 400x300 to 800x600 uses the height ratio 2.0
                // and doubles ImageScale. A square control keeps its scale, and so does a resize to or
                // from a size with a zero side, which gives no ratio.
                if (pre_size.Width > 0 && pre_size.Height > 0 && Width > 0 && Height > 0)
                {
                    if (Width < Height) ImageScale *= wscale;
                    if (Width > Height) ImageScale *= hscale;
                }
                i.EndInit();
            }
            else
            {
                // Keeping _preSize current in the other modes means a later switch to ScaleFit
                // measures from the size at that time.
                _preSize = Size;
                Invalidate();
            }
        }

        void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Wheel events go to the focused control, so taking focus on click lets the wheel zoom
            // this one.
            Focus();
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Only a left press starts a drag.
                _preMousePosition = Cursor.Position;
            }
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // マウスが動いたとき画像を移動する
                int dx = Cursor.Position.X - _preMousePosition.X;
                int dy = Cursor.Position.Y - _preMousePosition.Y;
                switch (ViewerMode)
                {
                    case EnumViewerMode.Move:
                        // Pan: one screen pixel of drag moves the image one pixel, whatever the
                        // scale.
                        ImagePosition = new PointF(ImagePosition.X + dx, ImagePosition.Y + dy);
                        break;
                    case EnumViewerMode.Rotate:
                        // dy / 180 * π radians is one degree per pixel: dragging 30 px down turns
                        // the image 30 degrees clockwise; horizontal motion has no effect.
                        ImageAngle = ImageAngle +  ((double)dy / 180.0 * Math.PI);
                        break;
                }
            }
            // Updated on every move, with or without a button, so the next drag step measures from
            // here.
            _preMousePosition = Cursor.Position;
        }

        /// <summary>
        /// マウスホイール
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Each event with a positive Delta adds 0.05 regardless of its size, so 1.0 reaches
            // about 1.5 after ten.
            if (e.Delta > 0) ImageScale += 0.05;
            else if (e.Delta < 0)
            {
                // Shrinking stops once the scale is not above 0.05: from 0.08 one step gives about
                // 0.03 and further steps are ignored.
                if (ImageScale > 0.05)
                {
                    ImageScale -= (double)0.05f;
                }
            }
        }

        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            // The toolbar appears only after the pointer rests on the control, and only if
            // IsToolBar allows it.
            if (IsToolBar)
                toolStrip1.Visible = true;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            // Moving onto the toolbar raises this control's MouseLeave; the child test keeps the
            // toolbar shown in that case.
            var control = GetChildAtPoint(PointToClient(Cursor.Position));
            if (control != toolStrip1)
            {
                toolStrip1.Visible = false;
            }
        }

        private void toolStrip1_MouseLeave(object sender, EventArgs e)
        {
            // The toolbar stays visible while the pointer is still over the viewer.
            if (!ClientRectangle.Contains(PointToClient(Cursor.Position)))
            {
                toolStrip1.Visible = false;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton_Save_Click(object sender, EventArgs e)
        {
            try
            {
                // The exception only serves to reach the message box in the catch.
                if (Image == null)
                {
                    throw new Exception("保存できるものがありません｡");
                }

                //SaveFileDialogクラスのインスタンスを作成
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();

                //はじめのファイル名を指定する
                if (_saveFileName.Length > 0)
                {
                    sfd.FileName = _saveFileName;
                }

                //拡張子フィルタのセットアップ
                System.Drawing.Imaging.ImageCodecInfo[] encs;
                encs = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
                string strFilter = "";
                int JpegIndex = -1;
                int n = 0;
                // The filter lists encoders in GetImageEncoders order, which lets the chosen
                // FilterIndex map straight back into encs.
                foreach (System.Drawing.Imaging.ImageCodecInfo enc in encs)
                {
                    if (strFilter.Length != 0)
                    {
                        strFilter += "|";
                    }
                    strFilter += string.Format("{0}ファイル|{1}", enc.FormatDescription, enc.FilenameExtension);
                    // Exact match on the description text; if no encoder matches, the dialog keeps
                    // its default filter.
                    if (enc.FormatDescription == "JPEG")
                    {
                        JpegIndex = n;
                    }
                    n++;
                }
                sfd.Filter = strFilter;
                // With no encoders there is nothing to save with, so the dialog is not shown.
                if (encs.Length < 1) return;

                //拡張子JPEG設定
                if (JpegIndex >= 0)
                {
                    // FilterIndex is 1-based, hence the +1.
                    sfd.FilterIndex = JpegIndex + 1;
                }

                //ダイアログを表示する
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    System.Drawing.Imaging.ImageFormat format;
                    Guid id;
                    // FilterIndex 1 selects encs[0], and so on; the format comes from the chosen
                    // filter, not from the extension typed.
                    id = encs[sfd.FilterIndex - 1].FormatID;
                    format = new System.Drawing.Imaging.ImageFormat(id);
                    _saveFileName = sfd.FileName;
                    SaveImage(_saveFileName, Width, Height, format);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton_Open_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();

            // The dialog reopens at the last used file, or at the desktop when there is none.
            if(_saveFileName.Length > 0)
            {
                openFileDialog1.FileName = _saveFileName;
            }
            else
            {
                openFileDialog1.InitialDirectory = System.Environment.GetFolderPath(
                                                Environment.SpecialFolder.DesktopDirectory);
            }

            System.Drawing.Imaging.ImageCodecInfo[] encs;
            encs = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();
            string strFilter = "";
            // The first entry joins all decoder extensions with ';' so any readable file is
            // listed; one entry per decoder follows from strFilter, whose parts each start with
            // '|'.
            openFileDialog1.Filter = "読み込み可能ファイル|";
            foreach (System.Drawing.Imaging.ImageCodecInfo enc in encs)
            {
                openFileDialog1.Filter += enc.FilenameExtension + ";";
                strFilter += string.Format("|{0}ファイル|{1}", enc.FormatDescription, enc.FilenameExtension);
            }
            openFileDialog1.Filter += strFilter;

            if(openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    _saveFileName = openFileDialog1.FileName;
                    // The bitmap reaches the loader through Image; Url and the URL list are left
                    // as they were.
                    Image = new Bitmap(openFileDialog1.FileName);
                    Invalidate();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void toolStripButton_Print_Click(object sender, EventArgs e)
        {
            PrintDialog pd = new PrintDialog();
            pd.Document = new System.Drawing.Printing.PrintDocument();
            if (pd.ShowDialog() == DialogResult.OK)
            {
                // The page handler is attached only after the user confirms, so a cancelled dialog
                // prints nothing.
                pd.Document.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printDocument_PrintPage);
                pd.Document.Print();
            }
        }

        /// <summary>
        /// コピー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton_Copy_Click(object sender, EventArgs e)
        {
            // CreateImage reports its own errors and returns null, so a failed copy leaves the
            // clipboard unchanged.
            Image image = CreateImage(Width, Height);
            if (image != null)
            {
                // true keeps the data on the clipboard after the application exits.
                Clipboard.SetDataObject(image, true);
            }
        }

        private void toolStripMenuItem_CopyUrl_Click(object sender, EventArgs e)
        {
            // A null or empty URL is skipped so the clipboard is not overwritten with nothing.
            if (Url != null && Url.Length > 0)
            {
                Clipboard.SetDataObject(Url, true);
            }
        }
        
        /// <summary>
        /// モード:移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton_Move_Click(object sender, EventArgs e)
        {
            ViewerMode = EnumViewerMode.Move;
        }

        /// <summary>
        /// モード:回転
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton_Rotate_Click(object sender, EventArgs e)
        {
            ViewerMode = EnumViewerMode.Rotate;
        }

        /// <summary>
        /// ロケーションの設定:標準
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_Free_Click(object sender, EventArgs e)
        {
            LocationMode = EnumLocationMode.Free;
        }

        /// <summary>
        /// ロケーションの設定:ウインドウの大きさにあわせる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_ScaleFit_Click(object sender, EventArgs e)
        {
            LocationMode = EnumLocationMode.ScaleFit;
        }

        /// <summary>
        /// ロケーションの設定:すべて表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_Fit_Click(object sender, EventArgs e)
        {
            LocationMode = EnumLocationMode.Fit;
        }

        /// <summary>
        /// ロケーションの設定:初期化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_Init_Click(object sender, EventArgs e)
        {
            // Resets angle, scale and position but keeps LocationMode, so Fit still overrides them
            // at paint.
            ImageLocationInitialize();
        }

        private void toolStripButton_Front_Click(object sender, EventArgs e)
        {
            // The LoadIndex setter wraps, so Front from the last URL goes to the first and Back
            // from the first goes to the last.
            LoadIndex++;
        }

        private void toolStripButton_Back_Click(object sender, EventArgs e)
        {
            LoadIndex--;
        }

        /// <summary>
        /// 描画関数
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        private void Draw(Graphics g, Rectangle rect)
        {
            // Skipped while _initializing is set; EndInit calls Invalidate to paint once.
            if (_initializing) return;
            // Error and Loading draw their pictures untransformed, centred at natural size; a null
            // picture leaves the area unpainted.
            switch (_state)
            {
                case ImageViewItemState.Error:
                    if (ErrorImage != null)
                    {
                        g.DrawImage(ErrorImage, new Rectangle(Width / 2 - ErrorImage.Width / 2, Height / 2 - ErrorImage.Height / 2, ErrorImage.Width, ErrorImage.Height));
                    }
                    break;
                case ImageViewItemState.Loading:
                    if (LoadingImage != null)
                    {
                        g.DrawImage(LoadingImage, new Rectangle(Width / 2 - LoadingImage.Width / 2, Height / 2 - LoadingImage.Height / 2, LoadingImage.Width, LoadingImage.Height));
                    }
                    break;
                // Covers Normal and any other state; without an Image nothing is painted.
                default:
                    if (Image == null) return;
                    // Smoothing true selects SmoothingMode.AntiAlias, and false selects Default.
                    g.SmoothingMode = Smoothing
                        ? System.Drawing.Drawing2D.SmoothingMode.AntiAlias
                        : System.Drawing.Drawing2D.SmoothingMode.Default;
                    System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
                    // Matrix.Translate, Rotate and Scale prepend by default, so an image point
                    // goes through these steps in reverse: shift by minus half size, scale,
                    // rotate, shift by ImagePosition, then by half size. The centre therefore
                    // lands at ImagePosition plus half the image size.
                    matrix.Translate(Image.Width / 2f, Image.Height / 2f);
                    /* fitの場合は、場所や倍率や角度を強制的に固定*/
                    if (_locationMode == EnumLocationMode.Fit)
                    {
                        // Fit centres the image and takes the smaller ratio so all of it shows: an
                        // 800x400 image in a 400x300 control gets scale min(0.5, 0.75) = 0.5 and
                        // position (-200, -50), which puts its centre at (200, 150).
                        Point point = new Point();
                        point.X = Width / 2 - Image.Width / 2;
                        point.Y = Height / 2 - Image.Height / 2;
                        double wscale = (double)Width / Image.Width;
                        double hscale = (double)Height / Image.Height;
                        // Fields, not properties, so painting does not call Invalidate and queue
                        // yet another paint.
                        _imagePosition = point;
                        _imageScale = (wscale < hscale) ? wscale : hscale;
                        _imageAngle = 0;
                    }
                    matrix.Translate(ImagePosition.X, ImagePosition.Y);
                    matrix.Rotate((float)(ImageAngle / Math.PI * 180));
                    matrix.Scale((float)ImageScale, (float)ImageScale);
                    matrix.Translate(-(float)Image.Width / 2, -(float)Image.Height / 2);
                    g.Transform = matrix;
                    g.DrawImage(Image, new Rectangle(0, 0, Image.Width, Image.Height));
                    matrix.Dispose();

                    // Restores g so anything drawn on it later is untransformed and unsmoothed.
                    g.ResetTransform();
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                    break;
            }
        }

        /// <summary>
        /// 指定したサイズのBitmapを作成して返す
        /// </summary>
        /// <param name="inWidth"></param>
        /// <param name="inHeight"></param>
        /// <returns></returns>
        public System.Drawing.Image CreateImage(int inWidth, int inHeight)
        {
            try
            {
                // A copy of the source image at its own size, without the view's scale, angle or
                // position; the caller owns and disposes it.
                return new Bitmap(Image);
            }
            catch (Exception e)
            {
                // Any exception, including one from a null Image, is shown here and turned into
                // null; Copy and SaveImage then do nothing more.
                MessageBox.Show(e.Message);
                return null;
            }
        }

        /// <summary>
        /// ファイルとして保存
        /// </summary>
        /// <param name="inPath"></param>
        /// <param name="inWidth"></param>
        /// <param name="inHeight"></param>
        /// <param name="inImageFormat"></param>
        public void SaveImage(string inPath, int inWidth, int inHeight, System.Drawing.Imaging.ImageFormat inImageFormat)
        {
            // The copy is disposed after saving; the displayed image stays untouched.
            // CreateImage has already shown why when it returns null.
            using (Image bitmap = CreateImage(inWidth, inHeight))
            {
                if (bitmap != null)
                    bitmap.Save(inPath, inImageFormat);
            }
        }

        /// <summary>
        /// フォームのサイズに合わせて画像を調節して表示する
        /// </summary>
        public void ImageFromFormSize()
        {
            if (Image != null)
            {
                // Starts from angle 0 and scale 1 before centring and computing the fitting scale.
                ImageLocationInitialize();
                /* 書く画像を下地の中央へ */
                SetImagePositionCenter();
                /* 画像がすべて入る倍率を計算 */
                double wscale = (double)Width / Image.Width;
                double hscale = (double)Height / Image.Height;
                // Smaller ratio so the whole image fits: 800x400 in 400x300 gives 0.5. Written to
                // the field; the repaint already queued by the ImagePosition setter shows it.
                _imageScale = (wscale < hscale) ? wscale : hscale;
            }
        }

        /// <summary>
        /// 画像を中央に持って来る
        /// </summary>
        public void SetImagePositionCenter()
        {
            if (Image != null)
            {
                Point position = new Point();
                // Centring at scale 1 also centres at any scale or angle, since Draw turns and
                // scales around the image centre: a 100x50 image in a 400x300 control gets (150,
                // 125).
                position.X = Width / 2 - Image.Width / 2;
                position.Y = Height / 2 - Image.Height / 2;
                ImagePosition = position;
            }
        }

        /// <summary>
        /// 位置、大きさ、角度を初期化する
        /// </summary>
        public void ImageLocationInitialize()
        {
            ISupportInitialize i = this;
            i.BeginInit();

            ImageAngle = 0;
            ImageScale = 1;
            // (0, 0) puts the unscaled top-left at the control's top-left.
            ImagePosition = new Point();

            i.EndInit();
        }

        public void Load(string url)
        {
            // Waits for the load or not, depending on WaitOnLoad.
            Url = url;
        }

        public void LoadAsync(string url)
        {
            // Same as setting Url except that CreateImage always gets false, whatever WaitOnLoad
            // says.
            _imageViewItem.Path = url;
            _imageViewItem.CreateImage(false);
        }

        public void CancelAsync()
        {
            // Cancels by assigning a null Url, which calls CreateImage with a null path; LoadIndex
            // is unchanged.
            Url = null;
        }

        /// <summary>
        /// 画像へのURLはリストに追加する
        /// </summary>
        /// <param name="url"></param>
        public void AddUrlList(string url)
        {
            // Appending is an insert at the end, so the index rules of InsertUrlList apply.
            InsertUrlList(_urlList.Count, url);
        }

        public void AddRangeUrlList(IEnumerable<string> collection)
        {
            // Appended items sit after the current one, so LoadIndex needs no shift; if nothing is
            // loaded the first URL is loaded, and an empty collection leaves the index at -1.
            _urlList.AddRange(collection);
            if (LoadIndex < 0) LoadIndex = 0;
            if (UrlListChangedEvent != null) UrlListChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// 画像へのURLはリストに挿入する
        /// </summary>
        /// <param name="index"></param>
        /// <param name="url"></param>
        public void InsertUrlList(int index, string url)
        {
            // An index outside 0..Count throws here, before LoadIndex or any event changes.
            _urlList.Insert(index, url);
            // With nothing shown, the first URL is loaded. Otherwise an insert at or before the
            // current index bumps it to keep pointing at the same URL: showing b at 1 in [a, b,
            // c], inserting at 0 moves it to 2, and since the index changed that URL is assigned
            // to Url again and reloaded.
            if (LoadIndex < 0)
                LoadIndex = 0;
            else if (LoadIndex >= index)
                LoadIndex ++;
            if (UrlListChangedEvent != null) UrlListChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// 画像へのURLリストを削除する
        /// </summary>
        public void ClearUrlList()
        {
            _urlList.Clear();
            // With the list empty, -1 passes the wrap rules unchanged and sets Url to null if an
            // image was loaded from the list.
            LoadIndex = -1;
            if (UrlListChangedEvent != null) UrlListChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// Public events forward to the private delegates so the control can raise them with itself
        /// as sender.
        /// </summary>
        [Browsable(true)]
        public event AsyncCompletedEventHandler LoadCompleted
        {
            add { LoadCompletedEvent += value; }
            remove { LoadCompletedEvent -= value; }
        }

        [Browsable(true)]
        public event ProgressChangedEventHandler LoadProgressChanged
        {
            add { LoadProgressChangedEvent += value; }
            remove { LoadProgressChangedEvent -= value; }
        }
        
        [Browsable(true)]
        public event EventHandler LoadIndexChanged
        {
            add { LoadIndexChangedEvent += value; }
            remove { LoadIndexChangedEvent -= value; }
        }

        [Browsable(true)]
        public event EventHandler UrlListChanged
        {
            add { UrlListChangedEvent += value; }
            remove { UrlListChangedEvent -= value; }
        }

        /// <summary>
        /// Null-safe wrapper; stopping needs the same handler that started it, which the property
        /// setters and the ImageChanging and ImageChanged pair pass.
        /// </summary>
        void SetAnimate(Image image, EventHandler frameChanged, bool animate)
        {
            if (animate)
            {
                if (image != null)
                {
                    ImageAnimator.Animate(image, frameChanged);
                }
            }
            else
            {
                if (image != null)
                {
                    ImageAnimator.StopAnimate(image, frameChanged);
                }
            }
        }

        /// <summary>
        /// 同期コンテキストに処理をポストする。
        /// </summary>
        /// <param name="callback"></param>
        void BeginInvokeCall(MethodInvoker callback)
        {
            // Any exception from Post, such as one from a null context, is swallowed and that
            // frame is skipped.
            try
            {
                // ImageAnimator raises frame changes on its own thread; Post queues the callback
                // on the captured context without waiting.
                _synchronizationContext.Post(o =>
                {
                    callback.Invoke();
                }, null);
            }
            catch
            {
            }
        }

        void PictureViewer_UrlListChanged(object o, EventArgs e)
        {
            // Skipped before the handle exists or after disposal; the toolbar then shows its old
            // values until the next change.
            if (Created && !IsDisposed)
            {
                // Arrows and counter are enabled only with two or more URLs.
                toolStripButton_Back.Enabled = _urlList.Count > 1;
                toolStripButton_Front.Enabled = _urlList.Count > 1;
                toolStripLabel_Index.Enabled = _urlList.Count > 1;
                // 1-based for display: index 0 of 3 shows "1/3", and no selection shows "-/3".
                toolStripLabel_Index.Text = string.Format("{0}/{1}", (_loadIndex == -1) ? "-" : (_loadIndex+1).ToString(), _urlList.Count);
            }
        }

        void NormalImage_FrameChanged(object o, EventArgs e)
        {
            BeginInvokeCall(() =>
            {
                // The state is checked on the UI thread after the post, so a frame that arrives
                // after a state change is dropped.
                if (_state == ImageViewItemState.Normal)
                {
                    // UpdateFrames moves the image to its current frame before the repaint draws
                    // it.
                    ImageAnimator.UpdateFrames(Image);
                    Invalidate();
                }
            });
        }

        void ErrorImage_FrameChanged(object o, EventArgs e)
        {
            BeginInvokeCall(() =>
            {
                if (_state == ImageViewItemState.Error)
                {
                    ImageAnimator.UpdateFrames(ErrorImage);
                    Invalidate();
                }
            });
        }

        void LoadingImage_FrameChanged(object o, EventArgs e)
        {
            BeginInvokeCall(() =>
            {
                if (_state == ImageViewItemState.Loading)
                {
                    ImageAnimator.UpdateFrames(LoadingImage);
                    Invalidate();
                }
            });
        }

        void ImageViewItem_LoadProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if(LoadProgressChangedEvent != null)
            {
                // Re-raised with this control as sender and the loader's own event args.
                LoadProgressChangedEvent(this, e);
            }
        }
        void ImageViewItem_LoadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (LoadCompletedEvent != null)
            {
                LoadCompletedEvent(this, e);
            }
        }

        void ImageViewItem_StateChanged(object o, EventArgs e)
        {
            // Goes through the State setter so each change repaints.
            State = _imageViewItem.State;
        }

        void ImageViewItem_ImageChanged(object o, EventArgs e)
        {
            // Attaching here and detaching in ImageChanging keeps one frame subscription on the
            // displayed image; SetAnimate ignores a null image.
            SetAnimate(Image, NormalImage_FrameChanged, true);
            if (_state == ImageViewItemState.Normal)
            {
                Invalidate();
            }
        }
        void ImageViewItem_ImageChanging(object o, EventArgs e)
        {
            // Detaches from whatever Image returns when the loader raises ImageChanging.
            SetAnimate(Image, NormalImage_FrameChanged, false);
        }
    }
}
