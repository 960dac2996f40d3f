/*
 * Exposes Win32 calls for the active window handle and the screen's vertical resolution; DpiUtil
 * divides the physical height by the logical height to get its layout scaling factor.
 */
using System;
using System.Runtime.InteropServices;

namespace Zenranix.Modeler.Utility
{
    public static class Win32Interop
    {
        /// <summary>
        /// Index values passed to GetDeviceCaps to choose which vertical resolution it reports.
        /// </summary>
        enum DeviceCap
        {
            VERTRES = 10,
            DESKTOPVERTRES = 117
        }

        [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
        static extern IntPtr GetActiveWindow();

        public static IntPtr GetActiveWindowHandle()
        {
            return GetActiveWindow();
        }

        /// <summary>
        /// For example, a physical height of 2160 over a logical height of 1440 gives a factor of
        /// 1.5.
        /// </summary>
        public static int GetPhysicalVerticalResolution()
        {
            var hdc = System.Drawing.Graphics.FromHwnd(IntPtr.Zero).GetHdc();
            return GetDeviceCaps(hdc, (int)DeviceCap.DESKTOPVERTRES);
        }

        public static int GetLogicalVerticalResolution()
        {
            var hdc = System.Drawing.Graphics.FromHwnd(IntPtr.Zero).GetHdc();
            return GetDeviceCaps(hdc, (int)DeviceCap.VERTRES);
        }

        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
    }
}
