/*
 * Flashes a form's caption and taskbar button through the Win32 FlashWindowEx call until the
 * window comes to the foreground. Nothing happens when the form has no native handle yet.
 */
using System;
using System.Runtime.InteropServices;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	/// <summary>
	/// Flashes the window's taskbar button until the window comes to the foreground.
	/// </summary>
	[Service]
	internal class WindowFlasher : IWindowFlasher
	{
		/// <summary>
		/// FLASHW_ALL flashes both the caption and the taskbar button.
		/// </summary>
		private const uint FLASHW_ALL = 0x3;
		/// <summary>
		/// FLASHW_TIMERNOFG keeps flashing until the window is brought to the foreground.
		/// </summary>
		private const uint FLASHW_TIMERNOFG = 0xC;

		public void FlashWindow(Form form)
		{
			var handle = form.NativeHandle;
			if (handle == IntPtr.Zero)
				return;

			var info = new FLASHWINFO
			{
				cbSize = (uint) Marshal.SizeOf(typeof(FLASHWINFO)),
				hwnd = handle,
				dwFlags = FLASHW_ALL | FLASHW_TIMERNOFG,
				uCount = uint.MaxValue,
				dwTimeout = 0
			};
			FlashWindowEx(ref info);
		}

		/// <summary>
		/// Sequential layout keeps the fields in the order the native FLASHWINFO expects.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct FLASHWINFO
		{
			public uint cbSize;
			public IntPtr hwnd;
			public uint dwFlags;
			public uint uCount;
			public uint dwTimeout;
		}

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);
	}
}
