/*
 * Shows a Win32 balloon tooltip in tracking mode over a target window, using a raw tooltips-class
 * window instead of the WinForms ToolTip. BalloonWindow hosts that native window and raises each
 * of its messages as an event. BalloonToolTip subscribes to that event, passes each message to its
 * own WindowProc subscribers, and then reacts to destroy and left-click messages. Before Show, the
 * properties only store values. Show creates the window and replays title, icon, width, alignment
 * and activation into it, with the _initialize flag making the setters send values that have not
 * changed.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace HondanaSan
{
	using System.ComponentModel;
	using System.Security.Permissions;

	///<summary>バルーンウィンドウ。NativeWindowのWndProcをイベントかして提供します｡</summary>
	internal class BalloonWindow : System.Windows.Forms.NativeWindow
	{
		WindowProcEventHandler _WindowProc;

		protected override void WndProc(ref Message m)
		{
			if(this._WindowProc!=null)
			{
				// Cancel starts false, so default processing runs unless a handler sets it; when
				// it is set, base.WndProc is skipped for that message.
				CancelEventArgs ce=new CancelEventArgs(false);
				this._WindowProc(this,ref m,ce);
				if(ce.Cancel)
					return;
			}
				base.WndProc(ref m);
		}
		///<summary>パスのwindows message を受け取ります｡</summary>
		public event WindowProcEventHandler WindowProc
		{
			add{this._WindowProc+=value;}
			remove{this._WindowProc-=value;}
		}
	}

	/// <summary>
	/// マウストラッキング中にマウス位置にバルーンを表示します。
	/// </summary>
	internal class BalloonToolTip : IDisposable
	{
		/// <summary>
		/// Win32 message, tooltip-style, tool-flag and tooltip-message codes for the
		/// common-controls tooltip window; the W messages take Unicode strings.
		/// </summary>
		const int WM_DESTROY=0x0002;

		const int WM_LBUTTONDOWN=0x0201;
		const int WM_TIMER=0x0113;

		const int TTS_ALWAYSTIP=0x01;
		const int TTS_NOPREFIX=0x02;
		const int TTS_BALLOON=0x40;
		const int TTS_CLOSE=0x80;

		const int TTF_ABSOLUTE=0x0080;
		const int TTF_PARSELINKS=0x1000;

		const int TTM_ADDTOOLW=0x0432;
		const int TTM_SETTOOLINFOW=0x0436;
		const int TTM_SETTITLEW=0x0421;

		string _title;

		string _text;
		System.Windows.Forms.ToolTipIcon _icon;


		/// <summary>
		/// The handle is non-zero only between Show and Close, and most setters test it before
		/// sending anything, so setting properties early only stores them.
		/// </summary>
		BalloonWindow _balloonWindow;
		/// <summary>
		/// Describes the single tracked tool; built in Show and kept in step with the control by
		/// SetTOOLINFO, which reads the structure back after each send.
		/// </summary>
		NativeMethods.TOOLINFO _toolInfo;

		bool _disposed;
		/// <summary>
		/// True only while Show replays settings, so setters act even when the value is unchanged.
		/// Example: MaxWidth is 250 and Show assigns MaxWidth=MaxWidth; the equality test does not
		/// stop it, and TTM_SETMAXTIPWIDTH 250 reaches the new window.
		/// </summary>
		bool _initialize;

		object _tag;

		WindowProcEventHandler _WindowProc;

		public ToolTipIcon Icon
		{
			get {return this._icon;}
			set {
				if(this._icon!=value
					||this._initialize)
				{
					this._icon=value;
					// Title and icon are always sent together because TTM_SETTITLEW carries the
					// icon in wParam and the title in lParam.
					this.SetTitleAndIcon(this.Title, this.Icon);
					this.Update();
				}
			}
		}
		public string Title
		{
			get {return this._title;}
			set {
				if(this._title!=value
					||this._initialize)
				{
					this._title=value;
					this.SetTitleAndIcon(this.Title, this.Icon);
					this.Update();
				}
			}
		}

		public string Text
		{
			get{return this._text;}
			set 	{
				if(this._text!=value ||this._initialize)
				{
					this._text=value;
					// Without a window only the field changes; Show later copies it into lpszText.
					if(this._balloonWindow .Handle!=IntPtr.Zero)
					{
						this._toolInfo.lpszText=this._text;
						this.SetTOOLINFO(ref this._toolInfo,TTM_SETTOOLINFOW);
						this.Update();
					}
				}
			}
		}
		ContentAlignment _alignment=ContentAlignment.BottomCenter;
		public ContentAlignment Alignment
		{
			get{return this._alignment;}
			set
			{
				if(this._alignment!=value||this._initialize)
				{
					this._alignment=value;
					if(this._balloonWindow .Handle!=IntPtr.Zero)
					{
						// Takes the target control's client rectangle, converts it to screen
						// coordinates and lets SetBalloonPosition pick the anchor point from it.
						NativeMethods.RECT rect=new NativeMethods.RECT();
						NativeMethods.GetClientRect(this._toolInfo.hwnd,ref rect);
						NativeMethods.ClientToScreen(this._toolInfo.hwnd,ref rect);
						this.SetBalloonPosition(rect);
					}
				}
			}
		}

		bool _isPositionAbsolute=true;
		public bool IsPositionAbsolute
		{
			get{return this._isPositionAbsolute;}
			set
			{
				// There is no _initialize check here; Show sets TTF_ABSOLUTE in uFlags directly
				// instead of replaying this property.
				if(this._isPositionAbsolute!=value)
				{
					this._isPositionAbsolute=value;
					if(this._balloonWindow .Handle!=IntPtr.Zero)
					{
						if(this.IsPositionAbsolute)
							this._toolInfo.uFlags|=TTF_ABSOLUTE;
						else
							this._toolInfo.uFlags&=~TTF_ABSOLUTE;
						this.SetTOOLINFO(ref this._toolInfo,TTM_SETTOOLINFOW);
					}
				}
			}
		}
		bool _isLButtonClose=true;
		public bool IsLButtonClose
		{
			get{return this._isLButtonClose;}
			set
			{
				// Only stored; it is read when the balloon receives a left button press.
				this._isLButtonClose=value;
			}
		}

		int _maxWidth=250;
		public int MaxWidth
		{
			get{return this._maxWidth;}
			set
			{
				if(this._maxWidth!=value || this._initialize)
				{
					this._maxWidth=value;
					if(this._balloonWindow .Handle!=IntPtr.Zero)
					{
						NativeMethods.SendMessage(this._balloonWindow .Handle,NativeMethods.TTM_SETMAXTIPWIDTH,0,new IntPtr(this._maxWidth));
						this.Update();
					}
				}
			}
		}
		bool _active=true;
		public bool Active
		{
			get{return this._active;}
			set
			{
				if(this._active!=value || this._initialize)
				{
					this._active=value;
					// TTM_TRACKACTIVATE needs a pointer to the tool's TOOLINFO, so a copy is
					// marshalled into unmanaged memory. A wParam of -1 (non-zero) turns tracking
					// on and 0 turns it off. DestroyStructure releases what StructureToPtr
					// allocated for the fields before finally frees the buffer.
					IntPtr ptr=Marshal.AllocHGlobal(Marshal.SizeOf( this._toolInfo ));
					try
					{
						Marshal.StructureToPtr(this._toolInfo,ptr,false);
						NativeMethods.SendMessage(this._balloonWindow .Handle,NativeMethods.TTM_TRACKACTIVATE,(this._active?-1:0),ptr);
						Marshal.DestroyStructure(ptr,typeof(NativeMethods.TOOLINFO));
					}finally
					{
						Marshal.FreeHGlobal(ptr);
					}
				}
			}
		}

		public Point Location
		{
			set
			{
				// NativeMethods.MAKELONG packs X and Y into one int, which is sent as the lParam
				// of TTM_TRACKPOSITION; the position is not stored, so there is no getter.
				int pos=NativeMethods.MAKELONG(value.X,value.Y);
				IntPtr lParam=new IntPtr(pos); 
				NativeMethods.SendMessage(this._balloonWindow .Handle,NativeMethods.TTM_TRACKPOSITION,0,lParam);
			}
		}

		public bool IsDisposed
		{
			get {return this._disposed;}
		}
		public bool Showed
		{
			get{return this._balloonWindow .Handle!=IntPtr.Zero;}
		}
		public object Tag
		{
			get{return this._tag;}
			set{this._tag=value;}
		}

		#region <<IWindHandler操作>>
		public event WindowProcEventHandler WindowProc
		{
			add{this._WindowProc+=value;}
			remove{this._WindowProc-=value;}
		}
		#endregion

		#region <<event>>
		public event EventHandler BalloonClosing;
		public event EventHandler Disposed;
		#endregion

		#region <<コンストラクタ＆デストラクタ＞
		public BalloonToolTip()
		{
			this._balloonWindow =new BalloonWindow ();
			this._balloonWindow.WindowProc +=new WindowProcEventHandler(this._balloonWindow_WindowProc);
		}

		~BalloonToolTip()
		{
			this.Dispose(false);
		}
		#endregion

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The _disposed flag makes this run once for both Dispose() and the finalizer; later calls
		/// neither close again nor raise Disposed a second time.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if(!this._disposed )
			{
				this.Close();
				this._disposed =true;
				if(this.Disposed!=null)
					this.Disposed(this,new EventArgs());
			}
		}

		public void Show(Control control)
		{
			this.Show(control.Handle);
		}
		public void Show(IntPtr control)
		{
			// Any earlier balloon window is destroyed first, so each Show starts with a new handle
			// and BalloonClosing fires for the old one.
			this.Close();

			// Cleared in finally so that a failure while creating or configuring the window does
			// not leave the setters forcing updates.
			this._initialize=true;
			try
			{
				CreateParams cp=new CreateParams();
				cp.ClassName=NativeMethods.TOOLTIPS_CLASS;
				cp.Style=NativeMethods.WS_POPUP|TTS_ALWAYSTIP|TTS_NOPREFIX|TTS_BALLOON|TTS_CLOSE;
				this._balloonWindow .CreateHandle(cp);

				// Places the balloon in the topmost band without activating, moving or resizing
				// it.
				NativeMethods.SetWindowPos(this._balloonWindow .Handle,NativeMethods.HWND_TOPMOST,0,0,0,0,
					NativeMethods.SWP_NOACTIVATE|NativeMethods.SWP_NOSIZE|NativeMethods.SWP_NOMOVE);
				this._toolInfo=new NativeMethods.TOOLINFO();
				this._toolInfo.cbSize =Marshal.SizeOf(this._toolInfo);
				this._toolInfo.uId =this._balloonWindow.Handle;
				this._toolInfo.hwnd=control;
				this._toolInfo.lpszText =this.Text;
				this._toolInfo.uFlags =NativeMethods.TTF_IDISHWND|NativeMethods.TTF_SUBCLASS|NativeMethods.TTF_TRACK|TTF_PARSELINKS;
				if(this.IsPositionAbsolute)	this._toolInfo.uFlags |= TTF_ABSOLUTE;
				// TTM_ADDTOOLW registers the tool, and the setters below come after it because
				// they address this tool in the window that now exists.
				this.SetTOOLINFO(ref this._toolInfo, TTM_ADDTOOLW);

				// These self-assignments push the stored values into the new window. Alignment is
				// sent before Active, so the position is set before tracking is switched on.
				this.MaxWidth=this.MaxWidth;
				this.SetTitleAndIcon(this.Title, this.Icon);
				this.Alignment =this.Alignment ;
				this.Active=this.Active;
			}finally
			{
				this._initialize=false;
			}
		}
		/// <summary>
		/// Asks the control to redraw the current tip after text, title, icon or width changes;
		/// without a window it does nothing.
		/// </summary>
		public void Update()
		{
			if(this._balloonWindow.Handle!=IntPtr.Zero)
				NativeMethods.SendMessage(this._balloonWindow.Handle,NativeMethods.TTM_UPDATE,0,IntPtr.Zero);
		}

		private void Close()
		{
			this._balloonWindow .DestroyHandle();
		}

		/// <summary>
		/// Stores both fields even without a window. With a window, the title is copied into
		/// unmanaged memory and sent by TTM_SETTITLEW with the ToolTipIcon value cast to wParam,
		/// and finally frees that copy.
		/// </summary>
		private void SetTitleAndIcon(string title,ToolTipIcon icon)
		{
			this._title=title;
			this._icon=icon;
			if(this._balloonWindow.Handle != IntPtr.Zero) 
			{
				IntPtr txtPtr=Marshal.StringToHGlobalAuto(this.Title);
				try{
					NativeMethods.SendMessage(this._balloonWindow.Handle,TTM_SETTITLEW,
						(int)this.Icon,txtPtr);
				}finally
				{
					Marshal.FreeHGlobal(txtPtr);
				}
			}
		}


		/// <summary>
		/// Sends the structure from unmanaged memory with the given add or set message, then reads
		/// it back into _toolInfo, so later messages use whatever the control wrote. Without a
		/// window nothing is sent and _toolInfo is unchanged.
		/// </summary>
		private void SetTOOLINFO(ref NativeMethods.TOOLINFO toolInfo,int message)
		{
			if(this._balloonWindow.Handle!=IntPtr.Zero) 
			{
				IntPtr ptr=Marshal.AllocHGlobal(Marshal.SizeOf(toolInfo));
				try{
					Marshal.StructureToPtr(toolInfo,ptr,false);
					NativeMethods.SendMessage(this._balloonWindow.Handle,message,0,ptr);
					this._toolInfo=(NativeMethods.TOOLINFO)Marshal.PtrToStructure(ptr,typeof(NativeMethods.TOOLINFO));
					Marshal.DestroyStructure(ptr,typeof(NativeMethods.TOOLINFO));
				}finally
				{
					Marshal.FreeHGlobal(ptr);
				}
			}
		}
		/// <summary>
		/// Picks one anchor point from the rectangle for each of the nine ContentAlignment cases,
		/// using left and top plus all or half of right and bottom, and sends it through Location;
		/// any other value sends (0,0).
		/// </summary>
		private void SetBalloonPosition(NativeMethods.RECT rect)
		{
			int x=0;
			int y=0;
			switch(this._alignment)
			{
				case ContentAlignment.TopLeft:
					x=rect.left;
					y=rect.top;
					break;
				case ContentAlignment.TopCenter:
					x=rect.left+rect.right/2;
					y=rect.top;
					break;
				case ContentAlignment.TopRight:
					x=rect.left+rect.right;
					y=rect.top;
					break;

				case ContentAlignment.MiddleLeft:
					x=rect.left;
					y=rect.top+rect.bottom/2;
					break;
				case ContentAlignment.MiddleCenter:
					x=rect.left+rect.right/2;
					y=rect.top+rect.bottom/2;
					break;
				case ContentAlignment.MiddleRight:
					x=rect.left+rect.right;
					y=rect.top+rect.bottom/2;
					break;

				case ContentAlignment.BottomLeft:
					x=rect.left;
					y=rect.top+rect.bottom;
					break;
				case ContentAlignment.BottomCenter:
					x=rect.left+rect.right/2;
					y=rect.top+rect.bottom;
					break;
				case ContentAlignment.BottomRight:
					x=rect.left+rect.right;
					y=rect.top+rect.bottom;
					break;
			}
			this.Location=new Point (x,y);
		}

		/// <summary>
		/// Runs for every balloon message. External WindowProc subscribers see it first; if they
		/// set Cancel, neither the switch below nor NativeWindow's default processing runs.
		/// </summary>
		private void _balloonWindow_WindowProc(object sender, ref Message m, CancelEventArgs e)
		{
			if(this._WindowProc!=null)
			{
				this._WindowProc(this,ref m,e);
				if(e.Cancel)
					return;
			}
			switch(m.Msg)
			{
				// Arrives whenever the window is destroyed, including when Show replaces it, so
				// BalloonClosing does not mean only that the user dismissed the balloon.
				case WM_DESTROY:
					if(this.BalloonClosing!=null)
						this.BalloonClosing(this,new EventArgs());
					break;
				case WM_LBUTTONDOWN:
					// When IsLButtonClose is set, a click on the balloon disposes the whole
					// object, which destroys the window and raises Disposed; otherwise the click
					// is only passed on.
					if(this.IsLButtonClose)
					{
						this.Dispose();this.Close();
					}
					break;
			}
		}
	}
}
