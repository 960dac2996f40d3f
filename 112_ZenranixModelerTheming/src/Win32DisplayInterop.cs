/*
 * Reads the screen's physical and logical vertical resolution from GDI, which DpiUtil divides into
 * a display scaling ratio.
 */
using System;

using System.Runtime.InteropServices;

namespace Zenranix.Modeler.Theming
{
    public static class Win32DisplayInterop
    {
        private enum DeviceCap : int
        {
            VERTRES = 10,
            DESKTOPVERTRES = 117,
        }

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        public static int GetPhysicalVerticalResolution()
        {
            return GetScreenDeviceCaps(DeviceCap.DESKTOPVERTRES);
        }

        public static int GetLogicalVerticalResolution()
        {
            return GetScreenDeviceCaps(DeviceCap.VERTRES);
        }

        private static int GetScreenDeviceCaps(DeviceCap capability)
        {
            // FromHwnd(IntPtr.Zero) gives a Graphics for the whole screen; its device context is
            // borrowed with GetHdc and released in finally, even if GetDeviceCaps throws, before
            // the Graphics is disposed.
            using (var graph = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                var handle = graph.GetHdc();
                try
                {
                    return GetDeviceCaps(handle, (int)capability);
                }
                finally
                {
                    graph.ReleaseHdc(handle);
                }
            }
        }
    }
}
