/*
 * WPF handlers for two dialog kinds. Both choose the startup position from the owner window's
 * state through the shared static SetStartupLocation. DialogBaseHandler also passes the window's
 * native handle to HideWindowIcon once the window has loaded. TransparentDialogHandler builds its
 * dialog on a borderless window that allows transparency.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Eto.Drawing;
using Eto.Forms;
using Eto.Wpf.Forms;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using static Zenranix.Modeler.Utility.Win32WindowInterop;

namespace Zenranix.Modeler.Controls.Windows.Dialogs
{
    [PlatformHandler(typeof(DialogBase.IDialogBaseHandler))]
    public class DialogBaseHandler : DialogHandler, DialogBase.IDialogBaseHandler
    {
        public DialogBaseHandler()
        {
            // A window's native handle exists only after the window is created, so the icon step
            // waits for Loaded instead of running in the constructor.
            Control.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            HideWindowIcon(new System.Windows.Interop.WindowInteropHelper(Control).Handle);
        }

        public void SetStartupLocation(nint ownerHandle)
        {
            SetStartupLocation(Control, ownerHandle);
        }

        public object GetNativeWindow(Eto.Forms.Window window)
        {
            return window.ToNative();
        }

        public static void SetStartupLocation(System.Windows.Window window, nint ownerHandle)
        {
            // When IsMinOrMaximized returns true for the owner handle, the dialog is centred on
            // the screen; otherwise it is centred over the owner.
            window.WindowStartupLocation = IsMinOrMaximized(ownerHandle)
                ? System.Windows.WindowStartupLocation.CenterScreen
                : System.Windows.WindowStartupLocation.CenterOwner;
        }
    }

    [PlatformHandler(typeof(TransparentDialog.ITransparentDialogHandler))]
    public class TransparentDialogHandler : DialogHandler, TransparentDialog.ITransparentDialogHandler
    {
        private class TransparentWindow : System.Windows.Window
        {
            public TransparentWindow()
            {
                // WPF requires WindowStyle.None whenever AllowsTransparency is true, so these two
                // settings go together and must be in place before the window is shown.
                this.WindowStyle = WindowStyle.None;
                this.AllowsTransparency = true;
            }
        }

        public TransparentDialogHandler() : base(new TransparentWindow())
        {
        }

        public void SetStartupLocation(nint ownerHandle)
        {
            DialogBaseHandler.SetStartupLocation(Control, ownerHandle);
        }

        public object GetNativeWindow(Eto.Forms.Window window)
        {
            return window.ToNative();
        }
    }
}
