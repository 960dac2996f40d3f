using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Zenranix.Modeler.Utility;
using winForms = System.Windows.Forms;

namespace Zenranix.Modeler.UIFramework
{
    public static class WpfDialogUtils
    {
        private static winForms.Form mainForm;

        public static void Init(winForms.Form _mainForm)
        {
            mainForm = _mainForm;
        }

        /// <summary>
        /// Show a Wpf window as a modal dialog of the last active window.
        /// </summary>
        public static void ShowAsModalDialog(this Window window)
        {
            var ownerHandle = window.SetOwnerWindow();
            // Runs after the owner is set, so that CenterOwner has an owner to center on.
            window.SetStartupLocation(ownerHandle);

            window.ShowDialog();
        }

        /// <summary>
        /// Set the last active popup of the main form as the owner window
        /// </summary>
        /// <param name="window">Window being displayed</param>
        /// <returns>ownerHandle</returns>
        public static IntPtr SetOwnerWindow(this Window window)
        {
            // Init must have run first, since mainForm stays null until then. If the main form has
            // no active popup, the main form's own handle is returned.
            var ownerHandle = Win32WindowInterop.GetLastActivePopup(mainForm.Handle);

            var hwndWindow = GetWpfWindowByHandle(ownerHandle);
            if (hwndWindow == null)
            {
                // The owner is not a WPF window of this app (for example a Windows Forms form), so
                // it is linked through its Win32 handle instead of the Owner property.
                var windowInteropHelper = new WindowInteropHelper(window);
                windowInteropHelper.Owner = ownerHandle;
            }
            else
            {
                window.Owner = hwndWindow;
            }

            return ownerHandle;
        }

        /// <summary>
        /// Center on the screen when the owner is minimized or maximized, otherwise center on the owner
        /// </summary>
        /// <param name="window">Window being displayed</param>
        /// <param name="ownerHandle">Handle of the owner window</param>
        public static void SetStartupLocation(this Window window, IntPtr ownerHandle)
        {
            // A minimized owner has no visible area and a maximized one covers the screen, so
            // centering on the screen gives the same or a better placement.
            window.WindowStartupLocation = Win32WindowInterop.IsMinOrMaximized(ownerHandle)
              ? WindowStartupLocation.CenterScreen
              : WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// Return the corresponding Wpf Window whose handle matches the handle parameter.
        /// Note: Only the Wpf Windows of an Wpf application (this app) will be scanned in.
        /// </summary>
        /// <param name="handle">the Win32 handle whose Wpf Window we want</param>
        /// <returns>the Wpf Window of the handle</returns>
        private static Window GetWpfWindowByHandle(IntPtr handle)
        {
            // Returns null when there is no WPF Application or no window has this handle. A window
            // not yet shown has a zero handle.
            var hwndWindow = Application.Current?.Windows.OfType<Window>()
              ?.FirstOrDefault(window => new WindowInteropHelper(window).Handle == handle);

            return hwndWindow;
        }
    }
}
