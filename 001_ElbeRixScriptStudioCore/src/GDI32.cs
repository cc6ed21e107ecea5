/*
 * Declares the gdi32 calls for making a memory device context and a compatible bitmap, selecting
 * the bitmap into the context and copying pixels with BitBlt. It also holds a user32 SendMessage
 * import and the constants passed to these calls.
 */
using System;
using System.Runtime.InteropServices;

namespace ElbeRix.ScriptStudio.Core
{
	internal class GDI32
	{
		/// <summary>
		/// Raster operation passed as BitBlt's last argument.
		/// </summary>
		internal const int SRCCOPY = 13369376;
		internal const int WM_PAINT = 0x000F;

		[DllImport("gdi32.dll")]
		internal static extern IntPtr DeleteDC(IntPtr hDc);

		[DllImport("gdi32.dll")]
		internal static extern IntPtr DeleteObject(IntPtr hDc);

		[DllImport("gdi32.dll")]
		internal static extern bool BitBlt(IntPtr hdcDest,int xDest,int yDest,int wDest,int hDest,IntPtr hdcSource,int xSrc,int ySrc,int RasterOp);

		[DllImport("gdi32.dll")]
		internal static extern IntPtr CreateCompatibleBitmap(IntPtr hdc,int nWidth,int nHeight);

		[DllImport("gdi32.dll")]
		internal static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		internal static extern IntPtr SelectObject(IntPtr hdc,IntPtr bmp);

		/// <summary>
		/// Imported from user32, not gdi32.
		/// </summary>
		[DllImport("user32", CharSet=CharSet.Auto)]
		internal static extern int SendMessage( IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);
	}
}
