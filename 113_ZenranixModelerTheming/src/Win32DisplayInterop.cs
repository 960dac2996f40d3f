/*
 * Reads the physical and logical vertical desktop resolutions through GDI's GetDeviceCaps. Each
 * read borrows a device context from a Graphics object for the whole screen.
 */
using System;
using System.Runtime.Versioning;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Zenranix.Modeler.Theming;

[SupportedOSPlatform("windows")]
public static class Win32DisplayInterop
{
    #region External Interface

    private enum DeviceCap
    {
        VERTRES = 10, /* Current vertical resolution */
        DESKTOPVERTRES = 117, /* Physical vertical height of display */
    }

    [DllImport("gdi32.dll", EntryPoint="GetDeviceCaps")] 
    private static extern int GetDeviceCaps(nint hdc, int nIndex);

    #endregion

    public static int GetPhysicalVerticalResolution()
    {
        return GetDesktopDeviceCaps(DeviceCap.DESKTOPVERTRES);
    }
    
    public static int GetLogicalVerticalResolution()
    {
        return GetDesktopDeviceCaps(DeviceCap.VERTRES);
    }

    private static int GetDesktopDeviceCaps(DeviceCap capability)
    {
        // A zero window handle gives Graphics for the desktop, and it is disposed when the method
        // exits.
        using var desktopGraphics = Graphics.FromHwnd(IntPtr.Zero);
        var handle = desktopGraphics.GetHdc();
        try
        {
            return GetDeviceCaps(handle, (int)capability);
        }
        finally
        {
            // The device context is released on every path, including exceptions, before the
            // Graphics is disposed.
            desktopGraphics.ReleaseHdc(handle);
        }
    }
}
