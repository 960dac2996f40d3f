/*
 * Supplies the WPF window behind the main Eto form. Full-screen mode switches the window to no
 * border and maximized, and remembers the previous state for the exit. When that previous state
 * was maximized, it inserts a brief Normal state so that a real state change occurs. The menu
 * bar's WPF menu is placed on the window with its key bindings copied onto the window, and the
 * form's view model is forwarded to the native window's DataContext.
 */
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Eto.Wpf;
using Eto.Wpf.Forms;
using eto = Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using IMainWindowHandler = Zenranix.Modeler.Core.View.MainWindow.MainWindow.IMainWindowHandler;

namespace Zenranix.Modeler.Core.View.Windows.MainWindow
{
    [PlatformHandler(typeof(IMainWindowHandler))]
    public class MainWindowHandler : FormHandler, IMainWindowHandler
    {
        public MainWindowHandler()
        {
            Control = new WpfMainWindow();
        }

        public override bool HasFocus => NativeMainWindow.IsFocused;

        /// <summary>
        /// Transitioning between a windowstate of maximized with a windowstyle of 'none' doesn't
        /// trigger a `SizeChanged` event. To make this work as a fullscreen mode, the window has
        /// to briefly be set to normal before maximizing.
        /// </summary>
        public bool IsMaximizedFullScreenTransition { get; private set; }

        private WpfMainWindow NativeMainWindow => (WpfMainWindow) Control;
        /// <summary>
        /// Recorded by EnterFullScreenMode and restored by ExitFullScreenMode; it stays Normal, the
        /// enum default, if exit is called without a prior enter. It also decides whether both
        /// directions pass through Normal.
        /// </summary>
        private WindowState preFullScreenWindowState;

        public void EnterFullScreenMode()
        {
            preFullScreenWindowState = Control.WindowState;

            // Entering from Maximized: the state goes to Normal with the flag set, then the style
            // becomes None and the state Maximized again, so the change to Maximized actually
            // takes place.
            TriggerWindowStateChangedWhenMaximized();

            Control.WindowStyle = System.Windows.WindowStyle.None;
            Control.WindowState = System.Windows.WindowState.Maximized;
            Control.Focus();
        }

        public void ExitFullScreenMode()
        {
            // Uses the state saved on entry: if it was Maximized, the window passes through Normal
            // before returning to Maximized with a border; otherwise it goes straight back to the
            // saved state.
            TriggerWindowStateChangedWhenMaximized();

            Control.WindowStyle = System.Windows.WindowStyle.SingleBorderWindow;
            Control.WindowState = preFullScreenWindowState;
            Control.Focus();
        }

        /// <summary>
        /// Shows the menu bar's WPF menu in the window and copies its shortcuts onto the window.
        /// </summary>
        public void SetMainMenu(eto.MenuBar mainMenu)
        {
            var menu = (System.Windows.Controls.Menu) mainMenu.ControlObject;
            NativeMainWindow.MainMenu = menu;
            // WPF processes an element's InputBindings only when focus is within that element, so
            // copying the menu items' bindings to the window makes the shortcuts work anywhere in
            // it; only items present at this call are copied.
            AddMenuKeyBindings(Control.InputBindings, menu.Items);
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Viewmodel is only set on the widget by the presenter, not on the native control.
            // We need to forward it so child elements can find it in the visual tree.
            Widget.DataContextChanged += (s, e) =>
            {
                // A DataContext that is not an IMainWindowViewModel sets the native DataContext to
                // null.
                NativeMainWindow.DataContext = (Widget.DataContext as IMainWindowViewModel)?.MxDockViewModel;
            };
        }

        private void TriggerWindowStateChangedWhenMaximized()
        {
            if (preFullScreenWindowState == System.Windows.WindowState.Maximized)
            {
                // The flag is true only during the Normal assignment, so handlers that react
                // synchronously to that change can tell it apart from an ordinary restore.
                IsMaximizedFullScreenTransition = true;
                Control.WindowState = System.Windows.WindowState.Normal;
                IsMaximizedFullScreenTransition = false;
            }
        }

        private static void AddMenuKeyBindings(InputBindingCollection bindings, IEnumerable items)
        {
            // Depth-first over the menu tree: items that are not UIElements are skipped, and only
            // ItemsControls that have children are descended into.
            foreach (UIElement item in items.OfType<UIElement>())
            {
                bindings.AddRange(item.InputBindings);

                if (!(item is System.Windows.Controls.ItemsControl control) || !control.HasItems)
                    continue;

                AddMenuKeyBindings(bindings, control.Items);
            }
        }

        private class WpfMainWindow : EtoWindow
        {
            public WpfMainWindow()
            {
                // Binds the standard system window commands to this window, so elements issuing
                // them close, minimize, maximize, restore or open the system menu.
                CommandBindings.Add(new CommandBinding(
                    SystemCommands.CloseWindowCommand,
                    (s, e) => SystemCommands.CloseWindow(this)));

                CommandBindings.Add(new CommandBinding(
                    SystemCommands.MinimizeWindowCommand,
                    (s, e) => SystemCommands.MinimizeWindow(this)));

                CommandBindings.Add(new CommandBinding(
                    SystemCommands.MaximizeWindowCommand,
                    (s, e) => SystemCommands.MaximizeWindow(this)));

                CommandBindings.Add(new CommandBinding(
                    SystemCommands.RestoreWindowCommand,
                    (s, e) => SystemCommands.RestoreWindow(this)));

                // The system menu opens 40 units below the window's top-left corner, or at (0, 40)
                // when maximized; a window at Left 100, Top 50 gets it at (100, 90).
                CommandBindings.Add(new CommandBinding(
                    SystemCommands.ShowSystemMenuCommand,
                    (s, e) => SystemCommands.ShowSystemMenu(this,
                        new Point(WindowState == WindowState.Maximized ? 0 : Left,
                            (WindowState == WindowState.Maximized ? 0 : Top) + 40))));

                Loaded += OnLoaded;
            }

            [UsedImplicitly] public System.Windows.Controls.Menu MainMenu { get; set; }

            private void OnLoaded(object sender, RoutedEventArgs e)
            {
                // The HwndSource exists only once the window has a native handle, hence hooking in
                // Loaded; the null check skips the hook when no source is found.
                var hwnd = (HwndSource) PresentationSource.FromVisual(this);
                hwnd?.AddHook(Win32WindowInterop.WndProc);
            }
        }
    }
}
