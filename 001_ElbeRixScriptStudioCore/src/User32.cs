/*
 * Gathers user32 imports for windows, device contexts, window text, messages, keyboard state and
 * key mapping, cursor and caret position, scrolling and the clipboard viewer chain. Several calls
 * take the window as Int32 and others as IntPtr, so callers must match each signature. SendMessage
 * is overloaded for each lParam shape: a plain pointer, a text buffer, a RECT or a POINT.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace ElbeRix.ScriptStudio.Core
{
	internal class User32
	{
		/// <summary>
		/// GetSystemMetrics indices: 0 gives the primary screen's width in pixels and 1 its height.
		/// </summary>
		internal const int SM_CXSCREEN=0;
		internal const int SM_CYSCREEN=1;
		
		[DllImport("user32.dll")]
		internal static extern IntPtr GetDesktopWindow();

		[DllImport("user32.dll")]
		internal static extern IntPtr GetDC(IntPtr ptr);

		[DllImport("user32.dll")]
		internal static extern int GetSystemMetrics(int abc);

		[DllImport("user32.dll")]
		internal static extern IntPtr GetWindowDC(Int32 ptr);

		[DllImport("user32.dll")]
		internal static extern IntPtr ReleaseDC(IntPtr hWnd,IntPtr hDc);

		/// <summary>
		/// Fills lpRect with the window's bounds in screen coordinates and returns false on
		/// failure.
		/// </summary>
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		internal static extern bool GetWindowRect(IntPtr hWnd,out RECT lpRect);
	
		/// <summary>
		/// Draws the window into hdcDest; Flags chooses what is drawn, and 0 draws the whole
		/// window.
		/// </summary>
		[DllImport("user32.dll")]
		internal static extern bool PrintWindow(IntPtr hWnd, IntPtr hdcDest, uint Flags);

		[DllImport("user32.dll",CharSet=CharSet.Auto,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern int GetWindowLong(IntPtr hWnd,int nIndex);

		/// <summary>
		/// Bound to CreateWindowEx with the default ANSI string marshalling, which the A suffix
		/// reflects.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="CreateWindowEx")]
		internal static extern IntPtr CreateWindowExA(uint dwExStyle, string lpClassName, String lpWindowName, uint dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hwndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);

		[DllImport("user32.dll")]
		internal static extern int ShowWindow(int hwnd,int nCmdShow);

		[DllImport("user32.dll")]
		internal static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

		[DllImport("user32.dll")]        
        internal static extern int MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, int bRepaint);

		[DllImport("user32.dll")]
		internal static extern IntPtr SetFocus(IntPtr hWnd);

		/// <summary>
		/// Copies at most nMaxCount - 1 characters plus a terminator, so size the buffer from
		/// GetWindowTextLength plus one. SetLastError keeps the error code for a zero result.
		/// </summary>
		[DllImport("user32.dll",CharSet=CharSet.Auto, SetLastError=true)]
		internal static extern int GetWindowText(IntPtr hWnd,[Out] StringBuilder lpString,int nMaxCount);

		[DllImport("user32.dll")]
		internal static extern int GetWindowTextLength(int hwnd);

		[DllImport("user32.dll",CharSet=CharSet.Auto)]
		internal static extern IntPtr SendMessage(HandleRef hWnd,uint Msg,IntPtr wParam,IntPtr lParam); 

		[DllImport("user32.dll",CharSet=CharSet.Auto)]
		internal static extern IntPtr SendMessage(HandleRef hWnd, uint Msg, IntPtr wParam, StringBuilder  lParam);

		[DllImport("user32.dll",CharSet=CharSet.Auto)]
		internal static extern void SendMessage(HandleRef hWnd,uint msg,IntPtr wParam,ref RECT lParam); 

		[DllImport("user32.dll",CharSet=CharSet.Auto)]
		internal static extern IntPtr SendMessage(HandleRef hWnd,uint msg,IntPtr wParam,ref POINT lParam); 

		/// <summary>
		/// Queues the message and returns without waiting for it to be handled, unlike SendMessage.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="PostMessage")]
		internal static extern int PostMessageA(int hwnd,int wMsg,int wParam,int lParam);

		[DllImport("user32.dll", EntryPoint="GetClassLong")]
		internal static extern int GetClassLongA(int hwnd, int nIndex);

		[DllImport("user32.dll")]
		internal static extern IntPtr GetParent(IntPtr hwnd);

		private delegate int EnumWindowsProc(IntPtr hwnd, int lParam);

		[DllImport("user32.dll")]
		internal static extern IntPtr GetActiveWindow();

		[DllImport("user32.dll")]
		internal static extern IntPtr GetTopWindow(IntPtr hwnd);

		[DllImport("user32.dll")]
		internal static extern IntPtr GetForegroundWindow();

		/// <summary>
		/// Takes the first element of a 256-byte array by ref and fills one state byte per virtual
		/// key.
		/// </summary>
		[DllImport("user32.dll")]
		internal static extern int GetKeyboardState(ref byte pbKeyState);

		/// <summary>
		/// A negative result means the key is down; the low bit gives the toggle state, such as
		/// Caps Lock being on.
		/// </summary>
		[DllImport("user32.dll")]
		internal static extern Int16 GetKeyState(Int32 nVirtKey);

		/// <summary>
		/// uMapType picks the direction of the mapping, for example from a virtual-key code to a
		/// scan code.
		/// </summary>
		[DllImport("user32.dll")]
		internal static extern UInt32 MapVirtualKey(UInt32 uCode, UInt32 uMapType);

		[DllImport("user32.dll")]
		internal static extern UInt32 MapVirtualKeyEx(UInt32 uCode, UInt32 uMapType, IntPtr dwhkl);

		/// <summary>
		/// The low byte is the virtual-key code and the high byte the shift state it needs; the
		/// result is -1 when no key produces the character.
		/// </summary>
		[DllImport("user32.dll")]
		internal static extern Int16 VkKeyScan(Char ch);

		[DllImport("user32.dll")]
		internal static extern Int16 VkKeyScanEx(Char ch, IntPtr dwhkl);

		[DllImport("user32.dll")]
		internal static extern bool GetCursorPos(out POINT lpPoint);
		
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		internal static extern int GetScrollPos(int hWnd,int nBar);

		[DllImport("user32.dll")]
		internal static extern int	SetScrollPos( IntPtr hWnd, int nBar,
			int nPos, bool bRedraw);

		[DllImport("user32.dll")]   
		internal static extern bool	GetScrollInfo(IntPtr hwnd, int fnBar,
			ref SCROLLINFO lpsi);

		[DllImport("user32.dll")]   
		internal static extern int	SetScrollInfo(IntPtr hwnd, int fnBar,
			[In] ref SCROLLINFO lpsi, bool fRedraw);

		[DllImport("user32.dll")]
		internal static extern int GetClassName(IntPtr hWnd, [Out] StringBuilder lpClassName, int nMaxCount);

		[DllImport("user32.dll")]
		internal static extern IntPtr GetFocus();

		/// <summary>
		/// Returns the ID of the thread that created the window and writes the owning process ID to
		/// lpdwProcessId.
		/// </summary>
		[DllImport("user32.dll", SetLastError=true)]
		internal static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

		[DllImport("user32.dll")]
		internal static extern bool GetCaretPos(out POINT lpPoint);

		/// <summary>
		/// Adds the window to the clipboard viewer chain and returns the next window in it, which
		/// the caller keeps in order to pass clipboard messages on.
		/// </summary>
		[DllImport("user32.dll")]
		internal static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);
	}
}
