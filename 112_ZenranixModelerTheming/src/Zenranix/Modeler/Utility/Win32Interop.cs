/*
 * Wraps Win32 calls that read the active window handle and query the screen's physical or logical
 * vertical resolution through a screen device context.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Zenranix.Modeler.Utility
{
	public static class Win32Interop
	{
		[DllImport("user32.dll")]
		private static extern IntPtr GetActiveWindow();

		public static IntPtr GetActiveWindowHandle()
		{
			return Win32Interop.GetActiveWindow();
		}

		[DllImport("gdi32.dll")]
		private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

		private enum DeviceCap
		{
			VERTRES = 10,
			DESKTOPVERTRES = 117
		}

		public static int GetPhysicalVerticalResolution()
		{
			return Win32Interop.GetScreenDeviceCaps(DeviceCap.DESKTOPVERTRES);
		}

		public static int GetLogicalVerticalResolution()
		{
			return Win32Interop.GetScreenDeviceCaps(DeviceCap.VERTRES);
		}

		/// <summary>
		/// Passing IntPtr.Zero gives a screen context, and releasing the HDC in finally returns it
		/// even when the query throws.
		/// </summary>
		private static int GetScreenDeviceCaps(DeviceCap index)
		{
			using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
			{
				IntPtr hdc = graphics.GetHdc();
				try
				{
					return Win32Interop.GetDeviceCaps(hdc, (int)index);
				}
				finally
				{
					graphics.ReleaseHdc(hdc);
				}
			}
		}
	}
}
