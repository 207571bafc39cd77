/*
 * Loads an image for an item from Path, parsed as a Uri, either synchronously or in the
 * background, and exposes the result through Image, State and change events. Setting Path only
 * marks the item for loading; CreateImage starts the work and captures the caller's
 * SynchronizationContext. Background loads read the file or web response in 4096-byte chunks
 * through ReadCallBack. On each chunk the current Path is compared with the one being loaded, and
 * a mismatch abandons the load as cancelled. Updates from worker threads run on the captured
 * context through SafelyOperated.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.ComponentModel;
using System.Threading;

namespace PictureViewer
{
    /// <summary>
    /// 非同期で画像を読み込む
    /// Pathは<see href="http://www.ietf.org/rfc/rfc1738.txt">RFC1738_3.10</see>を参考にしてください。
    /// </summary>
    public class ImageViewItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Captured in each CreateImage; background callbacks run property updates and events
        /// through it.
        /// </summary>
        private SynchronizationContext _synchronizationContext;
        /// <summary>
        /// True after Path changes, and false once an image is set or a load starts, so repeated
        /// CreateImage calls for the same path do nothing.
        /// </summary>
        private bool _needCreate;
        private bool _needDisposeImage = false;
        private Image _image;
        private string _path;
        private ImageViewItemState _state;

        #region Event
        /// <summary>非同期処理が完了したとき。エラー、キャンセル等発生</summary>
        [Browsable(true)]
        public event AsyncCompletedEventHandler LoadCompleted;

        /// <summary>非同期操作の進行状況が変わるたびに発生する。</summary>
        [Browsable(true)]
        public event ProgressChangedEventHandler LoadProgressChanged;

        /// <summary>Stateの値が変わったとき。</summary>
        [Browsable(true)]
        public event EventHandler StateChanged;

        /// <summary>自身のImageが変わったとき。</summary>
        [Browsable(true)]
        public event EventHandler ImageChanged;

        /// <summary>自身のImageが変わろうとしたとき。</summary>
        [Browsable(true)]
        public event EventHandler ImageChanging;
        #endregion Event

        /// <summary>デフォルトコンストラクタ。</summary>
        public ImageViewItem()
            : base()
        {
            this.PropertyChanged += new PropertyChangedEventHandler(ImageViewItem_PropertyChanged);
        }

        /// <summary>Imageに現行イメージを指定可能なコンストラクタ。Pathは空。</summary>
        /// <param name="image">最初のイメージ</param>
        public ImageViewItem(Image image)
            : this()
        {
            Image = image;
        }

        /// <summary>Pathにファイルのパスを指定可能なコンストラクタ。</summary>
        /// <param name="path"></param>
        public ImageViewItem(string path)
            : this()
        {
            Path = path;
        }

        /// <summary>Imageが置き換わるときに、以前のイメージを解放するかどうか。</summary>
        public bool NeedDisposeImage
        {
            get
            {
                return _needDisposeImage;
            }
            set
            {
                _needDisposeImage = value;
            }
        }

        /// <summary>アイテムの表示画像。書き込むとPathはnullになる。</summary>
        public Image Image
        {
            get
            {
                return _image;
            }
            // State becomes Normal even when the same image is assigned. Clearing the path also
            // makes a running background load see a different path and end as cancelled.
            set
            {
                State = ImageViewItemState.Normal;
                if (_image != value)
                {
                    if (ImageChanging != null)
                    {
                        ImageChanging(this, new EventArgs());
                    }
                    if (_image != null && NeedDisposeImage)
                    {
                        _image.Dispose();
                    }
                    _needCreate = false;
                    _image = value;
                    _path = null;
                    this.CallPropertyChangedEvent("Image");
                    this.CallPropertyChangedEvent("Path");
                }
            }
        }

        /// <summary>
        /// Used by loading code. Unlike Image it keeps Path and State, so a loaded image stays tied
        /// to its path.
        /// </summary>
        private Image PrivateImage
        {
            get
            {
                return _image;
            }
            set
            {
                if (_image != value)
                {
                    if (_image != null && NeedDisposeImage)
                    {
                        _image.Dispose();
                    }
                    _image = value;
                    _needCreate = false;
                    this.CallPropertyChangedEvent("Image");
                }
            }
        }

        /// <summary>アイテムの表示画像のパス。Imageを書き込むとnullになる。</summary>
        public string Path
        {
            get
            {
                return _path;
            }
            // A new path loads nothing until CreateImage is called. A load still running for the
            // old path ends as cancelled at its next chunk.
            set
            {
                if (_path != value)
                {
                    _path = value;
                    _needCreate = true;
                    this.CallPropertyChangedEvent("Path");
                }
            }
        }

        /// <summary>アイテムの状態。読込中、エラー、正常。</summary>
        public ImageViewItemState State
        {
            get
            {
                return _state;
            }
            private set
            {
                if (_state != value)
                {
                    _state = value;
                    this.CallPropertyChangedEvent("State");
                }
            }
        }

        /// <summary>Stateもしくは、ImageのPropertyChangedを投げる。</summary>
        private void ImageViewItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards PropertyChanged for State and Image to StateChanged and ImageChanged, so
            // both event styles fire for each change.
            switch (e.PropertyName)
            {
                case "State":
                    if (StateChanged != null)
                        StateChanged(this, new EventArgs());
                    break;
                case "Image":
                    if (ImageChanged != null)
                        ImageChanged(this, new EventArgs());
                    break;
            }
        }

        /// <summary>Pathの画像を読込む。</summary>
        /// <param name="wait">読込み完了まで待つかどうか</param>
        public void CreateImage(bool wait)
        {
            CreateImage(wait, Size.Empty);
        }

        /// <summary>Pathの画像を読込む。</summary>
        /// <param name="wait">読込み完了まで待つかどうか</param>
        /// <param name="size">サイズを指定すると、画像をそのサイズにサムネイル化して読込む</param>
        public void CreateImage(bool wait, Size size)
        {
            // Once a load has started for the current path, further calls return at once until
            // Path changes again.
            if (!_needCreate)
            {
                return;
            }

            _needCreate = false;

            _synchronizationContext = SynchronizationContext.Current;
            // With no current context, a plain SynchronizationContext is used, whose Send runs the
            // work on the calling thread.
            if (_synchronizationContext == null)
            {
                _synchronizationContext = new SynchronizationContext();
            }

            try
            {
                // A string Uri cannot parse throws here and is reported as an error through the
                // catch below. An absolute local path gives a file Uri.
                Uri uri = new Uri(this.Path);

                // The synchronous branch never sets Loading, and PostCompleted with async false
                // runs on this thread.
                if (wait)
                {
                    if (uri.IsFile)
                    {
                        PrivateImage = GetThumbnail(new Bitmap(uri.LocalPath), size);
                    }
                    else
                    {
                        // A Bitmap reads from its stream for as long as it lives, so the data is
                        // kept in a memory stream that is not closed.
                        using (WebClient web = new WebClient())
                        {
                            PrivateImage = GetThumbnail(new Bitmap(new MemoryStream(web.DownloadData(uri))), size);
                        }
                    }

                    PostCompleted(null, false, false);
                    return;
                }

                // Loading is set before any reading, so cells keep their placeholder until the
                // image arrives.
                State = ImageViewItemState.Loading;

                if (uri.IsFile)
                {
                    // Because the file is opened here, a missing or locked file fails at once and
                    // is handled by the catch.
                    FileStream stream = new FileStream(uri.LocalPath, FileMode.Open, FileAccess.Read);
                    PostChanged(0, stream.Length, false);

                    CallBackState state = new CallBackState(Path, stream, stream.Length, size);
                    stream.BeginRead(state.buff, 0, state.buff.Length, new AsyncCallback(ReadCallBack), state);
                }
                else
                {
                    // Delegate BeginInvoke runs WebClientThreadCallBack on a thread-pool thread,
                    // with the path and size packed in an object array in that order.
                    new ParameterizedThreadStart(WebClientThreadCallBack).BeginInvoke(new object[] { Path, size }, null, null);
                }
            }
            catch (Exception error)
            {
                // State becomes Error and any earlier image is dropped.
                PostCompleted(error, false, false);
                PrivateImage = null;
                return;
            }
        }

        /// <summary>非同期操作を取り消す。
        /// <para>もし、非同期プロセスがまだ読込中であるならば、例外は発生しない。それ以外は、状況による。</para>
        /// <para>このメソッドはイベントの購読は解除しないため、非同期操作が終了時の呼び出しのLoadCompletedが呼び出される。</para>
        /// </summary>
        public void CancelAsync()
        {
            // Works through the path check in ReadCallBack: the running load ends at its next
            // chunk and reports cancelled.
            Path = null;
        }

        /// <summary>processを実行し、その結果を返す。</summary>
        /// <param name="process">実行するためのデリゲートである。</param>
        private object SafelyOperated(Delegate process, bool async)
        {
            return SafelyOperated(process, async, null);
        }

        /// <summary>processを実行し、その結果を返す。</summary>
        /// <param name="process">実行するためのデリゲートである。</param>
        private object SafelyOperated(Delegate process, bool async, params object[] args)
        {
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            // Send blocks the worker until the delegate has run on the context. Exceptions from
            // the delegate or its event handlers are swallowed there and yield null.
            if (async)
            {
                // 同期コンテキスト上で実行し、例外が発生した場合はnullを返す
                try
                {
                    object res = null;
                    _synchronizationContext.Send(delegate(object o)
                    {
                        res = process.DynamicInvoke(args);
                    }, null);
                    return res;
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                // Runs on the current thread, where DynamicInvoke wraps any exception in
                // TargetInvocationException.
                return process.DynamicInvoke(args);
            }
        }

        /// <summary>
        /// 取り消し、エラーまたは完了のいずれかが発生したときに、発生する
        /// </summary>
        /// <param name="error">発生した場合に起こる例外</param>
        /// <param name="cancelled">切り消しまたは完了その他か</param>
        /// <param name="async">非同期でイベントを発生させるかどうか</param>
        private void PostCompleted(Exception error, bool cancelled, bool async)
        {
            SafelyOperated(new MethodInvoker(delegate
            {
                // A cancelled load leaves State as it is, for example Normal after Image was set.
                if (!cancelled)
                {
                    if (error != null)
                    {
                        State = ImageViewItemState.Error;
                    }
                    else
                    {
                        State = ImageViewItemState.Normal;
                    }
                }

                if (LoadCompleted != null)
                {
                    AsyncCompletedEventArgs args = new AsyncCompletedEventArgs(error, cancelled, null);
                    LoadCompleted(this, args);
                }
            }), async);
        }

        /// <summary>
        /// 非同期操作の進行状況が変わったときに、発生する
        /// </summary>
        /// <param name="position">現在の進行状況</param>
        /// <param name="maxLength">最大の進行状況</param>
        private void PostChanged(long position, long maxLength, bool async)
        {
            SafelyOperated(new MethodInvoker(delegate
            {
                // A length of -1 means the total is unknown, and no progress is raised. Example:
                // 2048 of 8192 bytes gives 25.
                if (maxLength != -1 && LoadProgressChanged != null)
                {
                    int progress = (int)(100f * ((float)position / (float)maxLength));
                    LoadProgressChanged(this, new ProgressChangedEventArgs(progress, null));
                }
            }), async);
        }

        /// <summary>ストリームから画像を読込み、終了したら画像を作成してストリームを閉じる</summary>
        private void ReadCallBack(IAsyncResult result)
        {
            try
            {
                CallBackState state = (CallBackState)result.AsyncState;

                string path = null;
                // The current Path is read on the captured context, so the comparison sees the
                // value the owning thread last set.
                SafelyOperated(new MethodInvoker(delegate
                {
                    if (Path != null)
                        path = (string)Path.Clone();
                }), true);

                // EndRead returns 0 only at end of stream; each positive count is appended to the
                // memory buffer.
                int length = state.stream.EndRead(result);
                if (length > 0)
                {
                    state.memoryStream.Write(state.buff, 0, length);
                    PostChanged(state.memoryStream.Position, state.length, true);

                    // Any path change, including to null, closes both streams and ends the load as
                    // cancelled.
                    if (!state.path.Equals(path))
                    {
                        state.Dispose();
                        PostCompleted(null, true, true);
                    }
                    else
                    {
                        state.stream.BeginRead(state.buff, 0, state.buff.Length, new AsyncCallback(ReadCallBack), state);
                    }
                }
                else
                {
                    // At end of stream the image is decoded and shrunk on the worker thread; only
                    // the assignment runs on the context. If the path changed meanwhile, no image
                    // is set and the load is reported cancelled.
                    if (state.path.Equals(path))
                    {
                        // The Bitmap reads from its stream for as long as it lives, so it gets its own
                        // stream over the bytes read; state.Dispose below closes the buffer.
                        Image image = GetThumbnail(new Bitmap(new MemoryStream(state.memoryStream.ToArray())), state.Size);
                        SafelyOperated(new MethodInvoker(() => PrivateImage = image), true);
                    }
                    state.Dispose();

                    PostCompleted(null, !state.path.Equals(path), true);
                }
            }
            catch (Exception error)
            {
                ((CallBackState)result.AsyncState).Dispose();
                // Decoding failures, such as data that is not an image, also arrive here. Both
                // streams are closed and State becomes Error.
                PostCompleted(error, false, true);
            }
        }

        /// <summary>WebClientスレッド用コールバック</summary>
        private void WebClientThreadCallBack(object o)
        {
            try
            {
                // Unpacks the array built in CreateImage: path first, then size.
                string path = (string)((object[])o)[0];
                Size size = (Size)((object[])o)[1];

                WebRequest web = WebRequest.Create(path);

                // 事前にcredentialの情報を読込んでおく
                web.GetResponse();

                WebResponse response = web.GetResponse();
                Stream stream = response.GetResponseStream();

                CallBackState state = new CallBackState(path, stream, response.ContentLength, size);

                // ContentLength is -1 when the response gives none, and PostChanged then raises no
                // progress.
                PostChanged(0, response.ContentLength, true);

                stream.BeginRead(state.buff, 0, state.buff.Length, new AsyncCallback(ReadCallBack), state);
            }
            catch (Exception error)
            {
                PostCompleted(error, false, true);
            }
        }

        /// <summary>指定されたサイズにイメージをサムネイル化する</summary>
        /// <param name="image">サムネイル化するイメージ</param>
        /// <param name="size">指定するサイズ</param>
        /// <returns>指定したサイズのイメージ</returns>
        private static Image GetThumbnail(Image image, Size size)
        {
            if (image == null)
            {
                return null;
            }

            // Size.Empty means no thumbnailing, and the decoded image is returned unchanged.
            if (size == Size.Empty)
            {
                return image;
            }

            float ratio;
            float hr = (float)size.Width / (float)image.Width;
            float vr = (float)size.Height / (float)image.Height;
            // The smaller ratio makes the result fit both bounds, and a zero bound lets only the
            // other dimension limit it. Example: a 400x200 image with size 100x0 gives hr 0.25 and
            // vr 0, so the ratio is 0.25.
            if (hr < vr)
            {
                ratio = hr != 0.0 ? hr : vr;
            }
            else
            {
                ratio = vr != 0.0 ? vr : hr;
            }

            // Images are only ever shrunk; a ratio of 1 or more keeps the original. For example, a
            // 400x200 image with size 100x100 gives 0.25 and a 100x50 result. The full-size image
            // is disposed once the thumbnail is made.
            if (ratio < 1.0f)
            {
                Image thumbnail = image.GetThumbnailImage((int)(image.Width * ratio), (int)(image.Height * ratio), null, IntPtr.Zero);
                image.Dispose();
                return thumbnail;
            }
            else
                return image;
        }

        /// <summary>PropertyChangedイベントを呼び出す</summary>
        /// <param name="name">変更されたプロパティの名前</param>
        protected void CallPropertyChangedEvent(string name)
        {
            // Protected so subclasses raise changes the same way; does nothing when there are no
            // subscribers.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>プロパティが変更されると起こる。</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>自身をクローンして返す。イメージはNeedDisposeImageがtrueの場合は複製し、そうでない場合は同じものを共有する</summary>
        /// <returns>自身の複製</returns>
        public ImageViewItem Clone()
        {
            // Needs a public parameterless constructor on the runtime type, since GetConstructor
            // without binding flags finds only public ones.
            ImageViewItem newItem = (ImageViewItem)this.GetType().GetConstructor(new Type[0]).Invoke(null);
            // Setting Path marks the clone for loading. If an image follows, setting Image clears
            // that mark and the path is restored directly, so the clone does not reload.
            newItem.Path = this.Path;
            if (this.Image != null)
            {
                if (this.NeedDisposeImage)
                {
                    // With NeedDisposeImage the original may dispose its image, so the clone gets
                    // its own copy. NeedDisposeImage itself stays false on the clone.
                    newItem.Image = (Image)this.Image.Clone();
                }
                else
                {
                    newItem.Image = this.Image;
                }
                // Setting Image clears the path, so the path copied above is put back.
                newItem._path = this.Path;
            }
            return newItem;
        }

        /// <summary>CreateImageで変数に与える状態</summary>
        class CallBackState : IDisposable
        {
            /// <summary>
            /// The path this load was started for, compared against the item's current Path on each
            /// chunk.
            /// </summary>
            public string path;
            public Stream stream;
            public Size Size = Size.Empty;
            /// <summary>
            /// Bytes requested per read.
            /// </summary>
            public byte[] buff = new byte[4096];
            public MemoryStream memoryStream = new MemoryStream();
            /// <summary>
            /// Total expected bytes, or -1 when unknown.
            /// </summary>
            public long length = -1;

            public CallBackState(string path, Stream stream, long length, Size size)
            {
                this.path = path;
                this.stream = stream;
                this.length = length;
                Size = size;
            }

            /// <summary>
            /// Closes the source stream and the accumulated buffer. Any Bitmap made from the data
            /// was given its own stream.
            /// </summary>
            public void Dispose()
            {
                stream.Close();
                memoryStream.Close();
            }
        }
    }
}
