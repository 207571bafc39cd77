/*
 * Gathers Win32 constants, structures and P/Invoke declarations for balloon tooltips, edit control
 * margins, session end messages, console output, window placement, keyboard state and sound
 * playback. The structures use sequential layout, so their fields marshal in the declared order.
 * MAKELONG packs two 16-bit values into one int for message parameters.
 */
using System;
using System.Runtime.InteropServices;
namespace HondanaSan
{
	public class NativeMethods
	{
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
		/// <summary>
		/// Fields follow the Win32 TOOLINFO layout in order; CharSet.Auto with LPTStr marshals
		/// lpszText in the platform's default character set.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct TOOLINFO
		{
			public int cbSize;
			public int uFlags;
			public IntPtr hwnd;
			public IntPtr uId;
			public RECT rect;
			public IntPtr hinst;
			[MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
			public string lpszText;
			public uint lParam;
		}

		public const int EM_SETMARGINS = 0x00D3;
		public const int EM_GETMARGINS = 0x00D4;
		public const int WM_ENDSESSION = 0x0016;
		public const int WM_QUERYENDSESSION = 0x0011;
		public const int WM_USER = 0x0400;
		/// <summary>
		/// The tooltip messages are offsets from WM_USER; for example, TTM_ADDTOOL is 0x0400 + 50 =
		/// 0x0432.
		/// </summary>
		public const int TTM_TRACKACTIVATE = WM_USER + 17;
		public const int TTM_TRACKPOSITION = WM_USER + 18;
		public const int TTM_SETTITLE = WM_USER + 33;
		public const int TTM_SETMAXTIPWIDTH = WM_USER + 24;
		public const int TTM_ADDTOOL = WM_USER + 50;
		public const int TTM_SETTOOLINFO = WM_USER + 54;
		public const int TTM_UPDATE = WM_USER + 29;
		/// <summary>
		/// unchecked is needed because 0x80000000 exceeds int.MaxValue; the result is the negative
		/// int with only the top bit set.
		/// </summary>
		public const int WS_POPUP = unchecked((int)0x80000000);
		public const string TOOLTIPS_CLASS = "tooltips_class32";
		public const int TTS_BALLOON = 0x40;
		public const int TTS_NOPREFIX = 0x02;
		public const int TTS_ALWAYSTIP = 0x01;
		public const int TTS_CLOSE = 0x80;
		public const int TTF_IDISHWND = 0x0001;
		public const int TTF_SUBCLASS = 0x0010;
		public const int TTF_CENTERTIP = 0x0002;
		public const int TTF_TRACK = 0x0020;
		public const int TTF_PARSELINKS = 0x1000;
		public const int TTF_ABSOLUTE = 0x0080;
		public const int TTF_TRANSPARENT = 0x0100;
		public const int SWP_NOSIZE = 0x0001;
		public const int SWP_NOMOVE = 0x0002;
		public const int SWP_NOACTIVATE = 0x0010;
		public const int SWP_NOZORDER = 0x0004;
		public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);


		/// <summary>
		/// Each value appears under two names, so INPUT equals STD_INPUT_HANDLE; GetStdHandle takes
		/// the value as an int.
		/// </summary>
		public enum STD_HANDLE : int
		{
			STD_INPUT_HANDLE = -10,
			STD_OUTPUT_HANDLE = -11,
			STD_ERROR_HANDLE = -12,
			INPUT = -10,
			OUTPUT = -11,
			ERROR = -12
		};


		/// <summary>
		/// SetLastError lets the caller read the Win32 error with Marshal.GetLastWin32Error right
		/// after the call.
		/// </summary>
		[DllImport("User32", SetLastError = true)]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
		[DllImport("kernel32.DLL")]
		public static extern bool AllocConsole();
		[DllImport("kernel32.DLL")]
		public static extern bool FreeConsole();
		/// <summary>
		/// CharSet.Unicode marshals lpBuffer as UTF-16, so nNumberOfCharsToWrite counts UTF-16
		/// characters, not bytes.
		/// </summary>
		[DllImport("kernel32.DLL", CharSet = CharSet.Unicode)]
		public static extern bool WriteConsole(IntPtr hConsoleOutput, String lpBuffer, uint nNumberOfCharsToWrite, out uint lpNumberOfCharsWritten, uint lpReserved);
		[DllImport("kernel32.DLL")]
		public static extern IntPtr GetStdHandle
		(
		  int nStdHandle
		);
		[DllImport("COMCTL32")]
		public static extern void InitCommonControls();
		/// <summary>
		/// This overload takes a pointer-sized lParam, for messages such as TTM_ADDTOOL that pass a
		/// structure's address.
		/// </summary>
		[DllImport("User32", SetLastError = true)]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);
		[DllImport("User32", SetLastError = true)]
		public static extern int GetClientRect(IntPtr hWnd, ref RECT lpRect);
		[DllImport("User32", SetLastError = true)]
		public static extern int ClientToScreen(IntPtr hWnd, ref RECT lpRect);
		[DllImport("User32", SetLastError = true)]
		public static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);
		[DllImport("USER32")]
		public static extern IntPtr GetDesktopWindow();
		[DllImport("user32")]
		public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
		[DllImport("user32")]
		public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, IntPtr windowTitle);
		[DllImport("user32")]
		public static extern IntPtr FindWindow(string lpszClass, string lpszWindow);
		[DllImport("user32")]
		public static extern IntPtr FindWindow(string lpszClass, IntPtr windowTitle);
		[DllImport("user32.dll")]
		public static extern int GetKeyboardState(byte[] keys);
		/// <summary>
		/// Some flags share bits: SND_ALIAS_ID contains SND_ALIAS and SND_RESOURCE contains
		/// SND_MEMORY, so testing one bit alone cannot tell them apart.
		/// </summary>
		[Flags]
		public enum PlaySoundFlags : int
		{
			SND_SYNC = 0x0000,		   // play synchronously (default)
			SND_ASYNC = 0x0001,		   // play asynchronously
			SND_NODEFAULT = 0x0002,	   // silence (!default) if sound not found
			SND_MEMORY = 0x0004,	   // pszSound points to a memory file
			SND_LOOP = 0x0008,		   // loop the sound until next sndPlaySound
			SND_NOSTOP = 0x0010,	   // don't stop any currently playing sound
			SND_NOWAIT = 0x00002000,   // don't wait if the driver is busy
			SND_ALIAS = 0x00010000,	   // name is a registry alias
			SND_ALIAS_ID = 0x00110000, // alias is a predefined id
			SND_FILENAME = 0x00020000, // name is file name
			SND_RESOURCE = 0x00040004, // name is resource name or atom
			SND_PURGE = 0x40,		   // purge non-static events for task
			SND_APPLICATION = 0x80,	   // look for application specific association
		}
		[DllImport("winmm.dll")]
		public static extern bool PlaySound(string pszSound, IntPtr hmod, PlaySoundFlags fdwSound);

		/// <summary>
		/// Masks loWord to 16 bits and shifts hiWord into the upper half. MAKELONG(5, 3) is
		/// 0x00030005, and MAKELONG(-1, 0) is 0x0000FFFF because the mask drops the sign bits. A
		/// hiWord above 0x7FFF sets the sign bit and gives a negative int without an overflow
		/// error.
		/// </summary>
		public static int MAKELONG(int loWord, int hiWord)
		{
			return ((hiWord << 16) | (loWord & 0xffff));
		}
	}

}
