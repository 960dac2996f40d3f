/*
 * Shows WPF windows as modal dialogs over the IDE. ShowDialog first places the window by centring
 * it on the main form, then makes the main window's last active popup its owner, then chooses a
 * startup location from the owner's state, and only then shows the window modally. This order
 * matters because SetStartupLocation decides whether the owner-centred placement overrides the
 * computed Left and Top.
 */
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Eto;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Windows.MainWindow
{
    public static class WpfDialogUtils
    {
        public static void ShowDialog(Window window, int width, int height)
        {
            PositionWindow(window, width, height);

            var ownerWindowHandle = window.SetOwnerWindow();
            window.SetStartupLocation(ownerWindowHandle);

            window.ShowDialog();
        }

        public static void ShowDialog(Window window)
        {
            // The window's own Width and Height are truncated to int; for example, 640.7 becomes
            // 640.
            ShowDialog(window, (int)window.Width, (int)window.Height);
        }

        static void PositionWindow(Window window, int width, int height)
        {
            // Uses the modeler main form's centre once the core is initialised and the form
            // exists, and otherwise the Eto application main form's centre.
            var reference = ModelerCore.IsInitialized && ModelerGui.Instance?.MainForm != null
                ? ToEto(ModelerGui.Instance.MainForm.Bounds.GetMiddlePoint())
                : Eto.Forms.Application.Instance.MainForm.Bounds.Center;

            // For example, a reference point of (1000, 600) with a 400×300 dialog gives Left 800
            // and Top 450; integer division drops a half pixel for odd sizes.
            window.Left = reference.X - width / 2;
            window.Top = reference.Y - height / 2;
        }

        // The main form's bounds are in System.Drawing values; Eto points have the same integer pixels.
        static Eto.Drawing.Point ToEto(System.Drawing.Point point) => new Eto.Drawing.Point(point.X, point.Y);

        /// <summary>
        /// GetLastActivePopup returns the most recently active popup owned by the main window, so a
        /// dialog opened from another dialog is owned by that dialog rather than by the main
        /// window.
        /// </summary>
        public static System.IntPtr SetOwnerWindow(this Window window)
        {
            // Using HWND to set the owner (parent) window, instead of Parent and IsChildWindow WPF properties.
            // WPF properties make the child window always on top, what disallows switching between parent and child window
            var currentOwnerHandle = Win32WindowInterop.GetLastActivePopup(
                OwnerWindowStrategyProvider.CreateStrategy<IMainWindowOwnerStrategy>().GetOwnerWindow().Handle);

            var wpfWindow = GetWpfWindowByHandle(currentOwnerHandle);
            if (wpfWindow == null)
            {
                // When the owner is not a WPF window, its handle is set through
                // WindowInteropHelper.Owner; the helper object itself is not kept.
                var windowInterop = new WindowInteropHelper(window) { Owner = currentOwnerHandle };
            }
            else
            {
                window.Owner = wpfWindow;
            }

            return currentOwnerHandle;
        }

        public static void SetStartupLocation(this Window window, System.IntPtr ownerHandle)
        {
            // A minimized or maximized owner lets WPF centre the dialog on the owner; otherwise
            // Manual keeps the Left and Top computed by PositionWindow.
            window.WindowStartupLocation = Win32WindowInterop.IsMinOrMaximized(ownerHandle)
                ? WindowStartupLocation.CenterOwner
                : WindowStartupLocation.Manual;
        }

        [CanBeNull]
        static Window GetWpfWindowByHandle(System.IntPtr handle)
        {
            var wpfWindows = Application.Current != null
                ? Application.Current.Windows.OfType<Window>()
                : Eto.Forms.Application.Instance.Windows.OfType<Window>();

            // Returns null when no listed window has the given handle, which sends SetOwnerWindow
            // down the HWND path.
            return wpfWindows?.FirstOrDefault(window => new WindowInteropHelper(window).Handle == handle);
        }
    }
}
