/*
 * Shows one balloon-style Win32 tooltip at a tracked point, anchored to a window handle, a
 * WinForms control or the taskbar clock area. The constructor creates a topmost tooltips_class32
 * window through HookWindow, whose messages reach _balloonWindow_WindowProc. Show rebuilds
 * _toolInfo, registers it with TTM_ADDTOOL, sets the track position and activates it, while Hide
 * deletes the tool again. Messages that carry a TOOLINFO go through SetTOOLINFO, which marshals
 * _toolInfo to unmanaged memory and reads it back. After Dispose the window field is null, and
 * members that check for disposal throw ObjectDisposedException.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace DorteRa.Controls
{
    /// <summary>
    /// バルーンチップを表します。
    /// </summary>
    public class BalloonToolTip : IDisposable
    {
        /// <summary>RECT構造体を定義します。</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>TOOLINFO構造体を定義します。</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TOOLINFO
        {
            /// <summary>
            /// 構造体サイズ
            /// </summary>
            public int cbSize;

            /// <summary>
            /// Combination of the TTF_ flags below; Show and the IsPositionAbsolute setter fill it,
            /// and SetTOOLINFO sends it with every tool message.
            /// </summary>
            public int uFlags;

            /// <summary>
            /// Window that owns the tool; Show stores the anchor window handle here.
            /// </summary>
            public IntPtr hwnd;

            /// <summary>
            /// Tool identifier; because Show sets TTF_IDISHWND, the control reads it as a window
            /// handle, and Show puts the balloon's own handle here.
            /// </summary>
            public IntPtr uId;

            /// <summary>
            /// The control ignores this rectangle when TTF_IDISHWND is set, so Show leaves it
            /// zeroed.
            /// </summary>
            public RECT rect;

            public IntPtr hinst;

            /// <summary>
            /// LPTStr marshals the text as UTF-16 on Windows, which matches the wide-character
            /// message numbers used for TTM_ADDTOOL and TTM_SETTOOLINFO.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;

            public uint lParam;
        }

        /// <summary>WINDOWPOS構造体を定義します。</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPOS
        {
            /// <summary>
            /// ハンドル
            /// </summary>
            public IntPtr hwnd;

            /// <summary>
            /// ハンドル
            /// </summary>
            public IntPtr hwndInsertAfter;

            /// <summary>
            /// X位置
            /// </summary>
            public int x;

            /// <summary>
            /// Y位置
            /// </summary>
            public int y;

            /// <summary>
            /// 幅
            /// </summary>
            public int cx;

            /// <summary>
            /// 高さ
            /// </summary>
            public int cy;

            /// <summary>
            /// SWP_ flags describing the change; the window procedure tests only SWP_SHOWWINDOW and
            /// SWP_HIDEWINDOW.
            /// </summary>
            public uint flags;
        }

        #region Win32API
        [DllImport("COMCTL32")]
        public static extern void InitCommonControls();

        /// <summary>
        /// ウィンドウにメッセージを送ります。
        /// </summary>
        /// <param name="hWnd">ハンドル</param>
        /// <param name="Msg">メッセージ</param>
        /// <param name="wParam">パラメータ</param>
        /// <param name="lParam">パラメータ</param>
        /// <returns>戻り値</returns>
        [DllImport("User32", SetLastError = true)]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);

        /// <summary>
        /// ウィンドウの矩形を取得します。
        /// </summary>
        /// <param name="hWnd">ハンドル</param>
        /// <param name="lpRect">矩形</param>
        /// <returns>結果</returns>
        [DllImport("User32", SetLastError = true)]
        public static extern int GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// ウィンドウのクライアント座標を取得します。
        /// </summary>
        /// <param name="hWnd">ハンドル</param>
        /// <param name="lpRect">矩形</param>
        /// <returns>結果</returns>
        [DllImport("User32", SetLastError = true)]
        public static extern int GetClientRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// クライアント座標をスクリーン座標に変換します。
        /// </summary>
        /// <param name="hWnd">ハンドル</param>
        /// <param name="lpRect">矩形</param>
        /// <returns>結果</returns>
        [DllImport("User32", SetLastError = true)]
        public static extern int ClientToScreen(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// Returns nonzero when the window has the visible style; the Visible property turns this
        /// into a bool.
        /// </summary>
        [DllImport("User32", SetLastError = true)]
        public static extern int IsWindowVisible(IntPtr hWnd);

        /// <summary>静的定義値</summary>
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_NOREDRAW = 0x0008;
        private const uint SWP_NOACTIVATE = 0x0010;
        private const uint SWP_FRAMECHANGED = 0x0020; /* The frame changed: send WM_NCCALCSIZE */
        private const uint SWP_SHOWWINDOW = 0x0040;
        private const uint SWP_HIDEWINDOW = 0x0080;
        private const uint SWP_NOCOPYBITS = 0x0100;
        private const uint SWP_NOOWNERZORDER = 0x0200; /* Don't do owner Z ordering */
        private const uint SWP_NOSENDCHANGING = 0x0400;  /* Don't send WM_WINDOWPOSCHANGING */
        private const uint SWP_DRAWFRAME = SWP_FRAMECHANGED;
        private const uint SWP_NOREPOSITION = SWP_NOOWNERZORDER;
        private const uint SWP_DEFERERASE = 0x2000;
        private const uint SWP_ASYNCWINDOWPOS = 0x4000;

        /// <summary>
        /// Passed to SetWindowPos as the insert-after handle, -1 places the balloon above all
        /// non-topmost windows.
        /// </summary>
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        public const int WM_ENDSESSION = 0x0016;
        private const int WM_DESTROY = 0x0002;
        private const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_QUERYENDSESSION = 0x0011;
        private const int WM_TIMER = 0x0113;
        private const int WM_WINDOWPOSCHANGED = 0x0047;

        /// <summary>
        /// Tooltip messages are offsets from WM_USER; TTM_ADDTOOL, TTM_SETTOOLINFO and TTM_SETTITLE
        /// here are the wide-character variants, matching the UTF-16 strings sent with them.
        /// </summary>
        public const int WM_USER = 0x0400;
        public const int TTM_ACTIVATE = (WM_USER + 1);
        public const int TTM_TRACKACTIVATE = (WM_USER + 17);
        public const int TTM_TRACKPOSITION = (WM_USER + 18);
        public const int TTM_SETTITLE = (WM_USER + 33);
        public const int TTM_SETMAXTIPWIDTH = (WM_USER + 24);

        public const int TTM_ADDTOOL = (WM_USER + 50);
        public const int TTM_SETTOOLINFO = (WM_USER + 54);
        public const int TTM_UPDATE = (WM_USER + 29);
        public const int TTM_DELTOOL = (WM_USER + 5);

        /// <summary>
        /// The high bit does not fit a positive int, so the value is cast unchecked to a negative
        /// int with the same bits.
        /// </summary>
        public const int WS_POPUP = unchecked((int)0x80000000);

        public const string TOOLTIPS_CLASS = "tooltips_class32";

        /// <summary>
        /// Balloon gives the rounded shape with a stem, NOPREFIX keeps ampersands in the text
        /// literal, and ALWAYSTIP shows the tip even when the owner window is inactive.
        /// </summary>
        public const int TTS_BALLOON = 0x40;
        public const int TTS_NOPREFIX = 0x02;
        public const int TTS_ALWAYSTIP = 0x01;
        public const int TTS_CLOSE = 0x80;

        /// <summary>
        /// With TTF_IDISHWND the uId field is a window handle; TTF_SUBCLASS lets the control
        /// subclass that window to see its mouse messages.
        /// </summary>
        public const int TTF_IDISHWND = 0x0001;
        public const int TTF_SUBCLASS = 0x0010;

        public const int TTF_CENTERTIP = 0x0002;
        /// <summary>
        /// TTF_TRACK makes the tip appear only at the point set with TTM_TRACKPOSITION and only
        /// while TTM_TRACKACTIVATE has turned it on.
        /// </summary>
        public const int TTF_TRACK = 0x0020;
        /// <summary>
        /// Lets the tooltip text contain link markup that the control renders as links.
        /// </summary>
        public const int TTF_PARSELINKS = 0x1000;
        /// <summary>
        /// With tracking, the tip is placed exactly at the tracked point instead of being adjusted
        /// by the control.
        /// </summary>
        public const int TTF_ABSOLUTE = 0x0080;
        public const int TTF_TRANSPARENT = 0x0100;

        [DllImport("User32")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("User32")]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter,
            string lpszClass, String lpszWindow);

        /// <summary>
        /// The IntPtr overload lets callers pass IntPtr.Zero as the title, which matches windows of
        /// any title.
        /// </summary>
        [DllImport("User32")]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter,
            string lpszClass, IntPtr windowTitle);

        [DllImport("User32")]
        public static extern IntPtr FindWindow(string lpszClass, string lpszWindow);

        [DllImport("User32")]
        public static extern IntPtr FindWindow(string lpszClass, IntPtr windowTitle);

        [DllImport("User32", SetLastError = true)]
        public static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter,
            int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>
        /// Packs two 16-bit values into one int, loWord in the low half and hiWord in the high
        /// half. For (100, 200), 200 &lt;&lt; 16 is 0x00C80000 and 100 &amp; 0xFFFF is 0x64, giving
        /// 0x00C80064; a negative loWord such as -1 keeps only its low 16 bits, 0xFFFF, so it
        /// cannot spill into the high word.
        /// </summary>
        public static int MAKELONG(int loWord, int hiWord)
        {
            return (hiWord << 16) | (loWord & 0xffff);
        }
        #endregion

        /// <summary>
        /// Description of the current tool; each Show replaces it, and each SetTOOLINFO overwrites
        /// it with what the control returns.
        /// </summary>
        private TOOLINFO _toolInfo;

        private ToolTipIcon _icon;

        private string _title;

        private bool _isPositionAbsolute;

        private int _maxWidth;

        /// <summary>
        /// Native tooltip window; Dispose sets it to null, which is what IsDisposed tests.
        /// </summary>
        private HookWindow _balloonWindow;

        /// <summary>
        /// アイコンを示す値を取得したり設定したりします。
        /// </summary>
        public ToolTipIcon Icon
        {
            get { return _icon; }
            set
            {
                // Setting the same icon sends nothing; otherwise title and icon are resent
                // together, because one TTM_SETTITLE message carries both, and the tip is redrawn.
                if (Icon != value)
                {
                    _icon = value;
                    SetTitleAndIcon();

                    Update();
                }
            }
        }

        /// <summary>
        /// バルーンチップに表示するタイトルを取得したり設定したりします。
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                // As with Icon, a change resends both title and icon and then asks the control to
                // redraw.
                if (Title != value)
                {
                    _title = value;
                    SetTitleAndIcon();

                    Update();
                }
            }
        }

        /// <summary>
        /// 位置を絶対値に指定する場合は
        /// </summary>
        public bool IsPositionAbsolute
        {
            get { return _isPositionAbsolute; }
            set
            {
                if (IsPositionAbsolute != value)
                {
                    _isPositionAbsolute = value;

                    CheckDispose();

                    // Only TTF_ABSOLUTE is toggled; the other flags set by Show are kept.
                    _toolInfo.uFlags = IsPositionAbsolute ?
                        (_toolInfo.uFlags | TTF_ABSOLUTE) :
                        (_toolInfo.uFlags & ~TTF_ABSOLUTE);

                    // While no tool is registered there is nothing to update; Show applies the
                    // flag from this property anyway.
                    if (IsShow) SetTOOLINFO(TTM_SETTOOLINFO, 0);
                }
            }
        }

        /// <summary>
        /// バルーンチップの最大幅を取得したり設定したりします。
        /// </summary>
        public int MaxWidth
        {
            get { return _maxWidth; }
            set
            {
                if (MaxWidth != value)
                {
                    // Width in pixels beyond which the text wraps; unlike the title and icon
                    // setters, this sends no TTM_UPDATE.
                    _maxWidth = value;

                    CheckDispose();
                    SendMessage(_balloonWindow.Handle, TTM_SETMAXTIPWIDTH, 0, new IntPtr(_maxWidth));
                }
            }
        }

        public bool Visible
        {
            // Reads the real window state, so it can be false while IsShow is true, for example
            // after Active(false) or a click with IsLButtonClose set.
            get { return (IsWindowVisible(_balloonWindow.Handle) != 0); }
        }

        /// <summary>
        /// True from Show until Hide, meaning a tool is registered; Active, Hide and the
        /// IsPositionAbsolute setter send nothing while it is false.
        /// </summary>
        public bool IsShow { get; private set; }

        public bool IsDisposed { get { return _balloonWindow == null; } }

        /// <summary>
        /// When true, a left click on the balloon deactivates it through Active(false) but leaves
        /// the tool registered.
        /// </summary>
        public bool IsLButtonClose { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// Raised from the window procedure when the balloon window is shown or hidden, not when it
        /// only moves or resizes.
        /// </summary>
        public event EventHandler VisibleChanged;

        /// <summary>
        /// 新しいバルーンチップのインスタンスを初期化します。
        /// </summary>
        public BalloonToolTip()
        {
            _toolInfo = new TOOLINFO();
            // No message uses this struct before Show replaces it with a sized one.
            _toolInfo.cbSize = 0;

            // Sent to the control once its window is made, below.
            _maxWidth = 250;

            _balloonWindow = new HookWindow();
            // The handler is attached before CreateHandle, so messages sent during creation
            // already reach it.
            _balloonWindow.WindowProc += new WindowProcEventHandler(_balloonWindow_WindowProc);
            CreateParams createParams = new CreateParams();
            createParams.ClassName = BalloonToolTip.TOOLTIPS_CLASS; //tooltips_class32
            // No parent is set in createParams, so the popup is created without an owner window.
            createParams.Style = WS_POPUP | TTS_BALLOON | TTS_NOPREFIX | TTS_ALWAYSTIP;

            _balloonWindow.CreateHandle(createParams);

            // Makes the balloon topmost without moving, resizing or activating it; the zero
            // coordinates and size are ignored because of those flags.
            SetWindowPos(_balloonWindow.Handle, HWND_TOPMOST, 0, 0, 0, 0,
                (SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE));
            SendMessage(_balloonWindow.Handle, TTM_SETMAXTIPWIDTH, 0, new IntPtr(_maxWidth));
        }

        /// <summary>
        /// デストラクタです。Disposeを呼び出します。
        /// </summary>
        ~BalloonToolTip()
        {
            // Dispose(false) releases nothing, since the native window is destroyed only on the
            // disposing path.
            Dispose(false);
        }

        #region IDisposable メンバ

        /// <summary>
        /// このクラスによって使用された全てのリソースを破棄します。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// このクラスによって使用された全てのリソースを破棄します。
        /// </summary>
        /// <param name="disposing">true の場合はマネージ、アンマネージ両方のリソースを破棄。falseの場合アンマネージリソースのみ</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The field is cleared before the handle is destroyed, so IsDisposed is already
                // true during destruction, and a second Dispose finds null and does nothing.
                HookWindow hookWindow = _balloonWindow;

                _balloonWindow = null;

                if (hookWindow != null) hookWindow.DestroyHandle();
            }
        }


        /// <summary>
        /// システムのタスクトレイにバルーンチップを表示します。
        /// </summary>
        /// <param name="text">表示するテキスト。</param>
        public void ShowNotifyIcon(string text)
        {
            ShowNotifyIcon(text, ContentAlignment.TopLeft);
        }

        /// <summary>
        /// システムのタスクトレイにバルーンチップを表示します。
        /// </summary>
        /// <param name="text">表示するテキスト。</param>
        /// <param name="alignment">バルーンチップの位置。ContentAlignmentメンバの値のいずれかを指定。</param>
        public void ShowNotifyIcon(string text, System.Drawing.ContentAlignment alignment)
        {
            // Walks from the taskbar window to its notification area and then to the clock; each
            // FindWindowEx searches the children of the previous result.
            IntPtr[] hWnds = new IntPtr[3];

            hWnds[0] = FindWindow("Shell_TrayWnd", IntPtr.Zero);
            hWnds[1] = FindWindowEx(hWnds[0], IntPtr.Zero, "TrayNotifyWnd", IntPtr.Zero);
            hWnds[2] = FindWindowEx(hWnds[1], IntPtr.Zero, "TrayClockWClass", IntPtr.Zero);

            // Falls back from the clock (TopLeft corner) to the taskbar (TopRight), then the
            // notification area (TopRight), and finally the desktop (BottomLeft).
            if (hWnds[2] != IntPtr.Zero)
            {
                Show(text, hWnds[2], ContentAlignment.TopLeft);
            }
            else if (hWnds[0] != IntPtr.Zero)
            {
                Show(text, hWnds[0], ContentAlignment.TopRight);
            }
            else if (hWnds[1] != IntPtr.Zero)
            {
                Show(text, hWnds[1], ContentAlignment.TopRight);
            }
            else
            {
                Show(text, GetDesktopWindow(), ContentAlignment.BottomLeft);
            }
        }

        /// <summary>
        /// コントロールを基準にしたサイズでバルーンチップを表示します。
        /// </summary>
        /// <param name="text">表示するテキスト。</param>
        /// <param name="control">基準となるコントロール。</param>
        public void Show(string text, Control control)
        {
            // Reading Control.Handle creates the control's window if it has none yet.
            if (control == null) throw new ArgumentNullException("control");

            Show(text, control.Handle, ContentAlignment.TopLeft);
        }

        /// <summary>
        /// コントロールを基準にしたサイズでバルーンチップを表示します。
        /// </summary>
        /// <param name="text">表示するテキスト。</param>
        /// <param name="control">基準となるコントロール。</param>
        /// <param name="alignment">バルーンチップの位置。ContentAlignmentメンバの値のいずれかを指定。</param>
        public void Show(string text, Control control, ContentAlignment alignment)
        {
            if (control == null) throw new ArgumentNullException("control");

            Show(text, control.Handle, alignment);
        }

        /// <summary>
        /// 絶対位置を基準にしたサイズでバルーンチップを表示します。
        /// </summary>
        /// <param name="text">表示するテキスト。</param>
        /// <param name="control">基準となるコントロール。</param>
        /// <param name="location">バルーンチップの位置。</param>
        public void Show(string text, Control control, Point location)
        {
            if (control == null) throw new ArgumentNullException("control");

            Show(text, control.Handle, location);
        }

        /// <summary>
        /// 指定したウィンドウを基準にしたサイズでバルーンチップを表示します。
        /// </summary>
        /// <param name="text">表示するテキスト。</param>
        /// <param name="control">基準となるコントロール。</param>
        public void Show(string text, IntPtr control)
        {
            Show(text, control, ContentAlignment.TopLeft);
        }

        /// <summary>
        /// 指定したウィンドウを基準にしたサイズでバルーンチップを表示します。
        /// </summary>
        /// <param name="text">表示するテキスト。</param>
        /// <param name="control">基準となるコントロール。</param>
        /// <param name="alignment">バルーンチップの位置。ContentAlignmentメンバの値のいずれかを指定。</param>
        public void Show(string text, IntPtr control, ContentAlignment alignment)
        {
            // The point is computed once from the window's current client area, so the balloon
            // does not follow the window if it later moves.
            Show(text, control, CreateBalloonPosition(alignment, control));
        }

        /// <summary>
        /// 絶対位置を基準にしたサイズでバルーンチップを表示します。
        /// </summary>
        /// <param name="text">表示するテキスト。</param>
        /// <param name="control">基準となるコントロール。</param>
        /// <param name="location">バルーンチップの位置。</param>
        public void Show(string text, IntPtr control, Point location)
        {
            // An empty string is rejected too, with ArgumentNullException in both cases.
            if(String.IsNullOrEmpty(text))
            {
                throw new ArgumentNullException("text");
            }

            if(control == IntPtr.Zero)
            {
                throw new ArgumentNullException("control");
            }

            // Removes any previous tool first, using the old _toolInfo, so at most one tool is
            // registered at a time.
            Hide();

            // Set before the messages below, because Active sends TTM_TRACKACTIVATE only while
            // IsShow is true.
            IsShow = true;

            // A fresh struct drops whatever the control wrote back into the old one; cbSize must
            // hold the marshalled size for the control to accept it.
            this._toolInfo = new TOOLINFO();
            this._toolInfo.cbSize = Marshal.SizeOf(this._toolInfo);
            this._toolInfo.uId = _balloonWindow.Handle;
            this._toolInfo.uFlags = TTF_IDISHWND | TTF_SUBCLASS | TTF_TRACK | TTF_PARSELINKS;
            this._toolInfo.hwnd = control;
            this._toolInfo.lpszText = text;

            this._toolInfo.uFlags = IsPositionAbsolute ?
                (_toolInfo.uFlags | TTF_ABSOLUTE) :
                (_toolInfo.uFlags & ~TTF_ABSOLUTE);

            // The tool must be added before its position is tracked and before TTM_TRACKACTIVATE,
            // which names the tool through this same struct.
            SetTOOLINFO(TTM_ADDTOOL, 0);
            SetLocation(location);

            Update();

            Active(true);
        }

        /// <summary>
        /// バルーンチップをアクティブにします。
        /// </summary>
        public void Active(bool active)
        {
            // Active(false) hides the tip but keeps the tool, so Active(true) shows it again at
            // the same point without another Show.
            CheckDispose();

            if (IsShow)
            {
                SetTOOLINFO(TTM_TRACKACTIVATE, (active) ? 1 : 0);
            }
        }

        /// <summary>
        /// バルーンチップを非表示にします。
        /// </summary>
        public void Hide()
        {
            CheckDispose();

            if (IsShow)
            {
                IsShow = false;
                // Deleting the tool also removes the tip from view; the struct sent identifies the
                // tool by its hwnd and uId.
                SetTOOLINFO(TTM_DELTOOL, 0);
            }
        }

        /// <summary>
        /// バルーンチップを更新します。
        /// </summary>
        public void Update()
        {
            CheckDispose();

            // Asks the control to redraw the current tip, so title, icon and text changes become
            // visible.
            SendMessage(_balloonWindow.Handle, TTM_UPDATE, 0, IntPtr.Zero);
        }

        /// <summary>
        /// Throws once Dispose has cleared the window; most members that send messages call it
        /// first.
        /// </summary>
        public void CheckDispose()
        {
            if (IsDisposed) throw new ObjectDisposedException("_balloonWindow");
        }

        /// <summary>
        /// Returns what SendMessage returned for the given message.
        /// </summary>
        private int SetTOOLINFO(int message, int wparam)
        {
            CheckDispose();

            // The struct is copied into unmanaged memory, sent, and then read back, so any fields
            // the control fills in replace _toolInfo. The text's native copy is then destroyed, and
            // the memory is freed even if marshalling throws.
            IntPtr hGlobalInfo = Marshal.AllocHGlobal(Marshal.SizeOf(this._toolInfo));
            try
            {
                Marshal.StructureToPtr(this._toolInfo, hGlobalInfo, false);
                int ret = SendMessage(_balloonWindow.Handle, message, wparam, hGlobalInfo);
                this._toolInfo = (TOOLINFO)Marshal.PtrToStructure(hGlobalInfo, typeof(TOOLINFO));
                Marshal.DestroyStructure(hGlobalInfo, typeof(TOOLINFO));
                return ret;
            }
            finally
            {
                Marshal.FreeHGlobal(hGlobalInfo);
            }
        }

        private void SetLocation(Point location)
        {
            CheckDispose();

            // The control takes the track point as screen coordinates with x in the low word and y
            // in the high word; a point (100, 200) is sent as 0x00C80064.
            SendMessage(_balloonWindow.Handle, TTM_TRACKPOSITION, 0, new IntPtr(MAKELONG(location.X, location.Y)));
        }

        private void SetTitleAndIcon()
        {
            CheckDispose();

            // Copies the title into unmanaged memory in the platform's default encoding; it must
            // live through the synchronous SendMessage and is freed afterwards even if that
            // throws.
            IntPtr ptrTitle = Marshal.StringToHGlobalAuto(Title);
            try
            {
                // The icon goes in wParam; ToolTipIcon's None, Info, Warning and Error have the
                // values 0 to 3 that TTM_SETTITLE expects for no icon, info, warning and error.
                SendMessage(_balloonWindow.Handle, TTM_SETTITLE, (int)Icon, ptrTitle);
            }
            finally
            {
                Marshal.FreeHGlobal(ptrTitle);
            }
        }

        #region 静的メソッド

        /// <summary>
        /// Same window walk as ShowNotifyIcon, but the fallback order is clock, notification area,
        /// taskbar, then desktop, and only the handle is returned.
        /// </summary>
        public static IntPtr GetNotifyIconWindow()
        {
            IntPtr[] hWnds = new IntPtr[3];

            hWnds[0] = FindWindow("Shell_TrayWnd", IntPtr.Zero);
            hWnds[1] = FindWindowEx(hWnds[0], IntPtr.Zero, "TrayNotifyWnd", IntPtr.Zero);
            hWnds[2] = FindWindowEx(hWnds[1], IntPtr.Zero, "TrayClockWClass", IntPtr.Zero);

            if (hWnds[2] != IntPtr.Zero)
            {
                return hWnds[2];
            }
            else if (hWnds[1] != IntPtr.Zero)
            {
                return hWnds[1];
            }
            else if (hWnds[0] != IntPtr.Zero)
            {
                return hWnds[0];
            }
            else
            {
                return GetDesktopWindow();
            }
        }

        ///<summary>ターゲットの位置におけるバルーンチップの出現位置を取得します</summary>
        ///<param name="alignment">ターゲットの位置</param>
        /// <param name="control">Control</param>
        ///<returns>バルーンヒントの左上の位置</returns>
        public static Point CreateBalloonPosition(ContentAlignment alignment, IntPtr control)
        {
            RECT rect = new RECT();

            // GetClientRect yields left and top 0 with right and bottom as width and height;
            // ClientToScreen takes a point, so it converts only the first two fields, left and
            // top, to screen coordinates, and right and bottom stay the size.
            GetClientRect(control, ref rect);
            ClientToScreen(control, ref rect);

            return CreateBalloonPosition(alignment, rect);
        }

        /// <summary>
        /// RECT構造体の位置におけるバルーンチップの出現位置を取得します
        /// </summary>
        /// <param name="alignment">ターゲットの位置</param>
        /// <param name="rect">ターゲットのRECT構造体</param>
        /// <returns>バルーンヒントの左上の位置</returns>
        public static Point CreateBalloonPosition(ContentAlignment alignment, RECT rect)
        {
            // Expects left and top as the screen origin and right and bottom as width and height,
            // as the overload above produces. For a 200 by 100 client area at (50, 80), TopCenter
            // gives (150, 80), MiddleRight (250, 130) and BottomRight (250, 180); any other value
            // leaves (0, 0).
            int x = 0, y = 0;

            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                    x = rect.left;
                    y = rect.top;
                    break;

                case ContentAlignment.TopCenter:
                    // Integer division rounds an odd width down: a width of 201 puts the center
                    // 100 pixels in.
                    x = rect.left + rect.right / 2;
                    y = rect.top;
                    break;

                case ContentAlignment.TopRight:
                    x = rect.left + rect.right;
                    y = rect.top;
                    break;

                case ContentAlignment.MiddleLeft:
                    x = rect.left;
                    y = rect.top + rect.bottom / 2;
                    break;

                case ContentAlignment.MiddleCenter:
                    x = rect.left + rect.right / 2;
                    y = rect.top + rect.bottom / 2;
                    break;

                case ContentAlignment.MiddleRight:
                    x = rect.left + rect.right;
                    y = rect.top + rect.bottom / 2;
                    break;

                case ContentAlignment.BottomLeft:
                    x = rect.left;
                    y = rect.top + rect.bottom;
                    break;

                case ContentAlignment.BottomCenter:
                    x = rect.left + rect.right / 2;
                    y = rect.top + rect.bottom;
                    break;

                case ContentAlignment.BottomRight:
                    x = rect.left + rect.right;
                    y = rect.top + rect.bottom;
                    break;
            }
            return new Point(x, y);
        }
        #endregion

        private void _balloonWindow_WindowProc(object sender, ref Message m, CancelEventArgs e)
        {
            // The handler never sets e.Cancel, so every message still goes on to the default
            // tooltip processing after this switch.
            switch (m.Msg)
            {
                case WM_LBUTTONDOWN:
                    // Only deactivates the tip; the tool stays registered, so IsShow remains true.
                    if (IsLButtonClose) Active(false);
                    break;

                case WM_WINDOWPOSCHANGED:
                    // lParam points at the WINDOWPOS describing the change; it is copied out so
                    // its flags can be tested.
                    WINDOWPOS wPos = (WINDOWPOS)Marshal.PtrToStructure(m.LParam, typeof(WINDOWPOS));
                    if ((wPos.flags & SWP_HIDEWINDOW) == SWP_HIDEWINDOW ||
                        (wPos.flags & SWP_SHOWWINDOW) == SWP_SHOWWINDOW)
                    {
                        if (VisibleChanged != null) VisibleChanged(this, new EventArgs());
                    }
                    break;

                case WM_DESTROY:
                    break;
            }
        }
    }

    /// <summary>
    /// Receives the messages of the native window it creates and offers each one to WindowProc
    /// subscribers before default handling; a subscriber that sets Cancel stops default handling
    /// for that message.
    /// </summary>
    internal class HookWindow : NativeWindow
    {
        #region WindowProc イベント
        public event WindowProcEventHandler WindowProc;
        #endregion

        protected override void WndProc(ref Message m)
        {
            if (WindowProc != null)
            {
                CancelEventArgs e = new CancelEventArgs();

                // Passing m by reference lets a handler change the message, such as its Result,
                // before default processing sees it.
                WindowProc(this, ref m, e);

                if (e.Cancel) return;   // 自メッセージ処理は行わない
            }

            base.WndProc(ref m);
        }
    }
}
