/*
 * Exposes the Win32 handle of a WPF window through INativeWindow.
 */
using System;
using System.Windows.Interop;

namespace Zenranix.Modeler.UIFramework.Windows
{
    internal class WpfNativeWindowWrapper : INativeWindow
    {
        private readonly System.Windows.Window window;

        public WpfNativeWindowWrapper( System.Windows.Window window )
        {
            this.window = window;
        }

        public IntPtr Handle
        {
            // Creates a new helper on each read, so the handle is IntPtr.Zero until the window's
            // native source exists.
            get { return new WindowInteropHelper( window ).Handle; }
        }
    }
}
