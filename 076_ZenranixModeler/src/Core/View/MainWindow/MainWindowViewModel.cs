/*
 * Backs the main window by holding its location, size and window state as change-notifying
 * properties. Init must run first: it initializes the dock view model and then loads the stored
 * coordinates from the main window manager. Close runs the shutdown sequence: it asks the
 * application whether it may close, closes the project in quit mode, and only then writes the
 * coordinates and settings and raises the closed notification.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Projects;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Core.View.MainWindow
{
    [Service]
    internal class MainWindowViewModel : ViewModel, IMainWindowViewModel
    {
        private readonly IMainWindowManager mainWindowManager;
        private readonly IApplicationManager applicationManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProjectCloser projectCloser;
        private readonly IDialogs dialogs;

        public MainWindowViewModel(
            IMainWindowManager mainWindowManager,
            IGuiPluginManager guiPluginManager,
            IApplicationManager applicationManager,
            IModelerSettingsManager modelerSettingsManager,
            IProjectCloser projectCloser,
            IMxDockViewModel mxDockViewModel,
            IDialogs dialogs)
        {
            this.mainWindowManager = mainWindowManager;
            this.applicationManager = applicationManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.projectCloser = projectCloser;
            this.dialogs = dialogs;
            this.MxDockViewModel = mxDockViewModel;
        }

        public void Init()
        {
            this.MxDockViewModel.Init();
            this.LoadWindowCoordinates();
        }

        /// <summary>
        /// If RaiseClosing fails, the method returns false before the project is touched. If
        /// CloseProject fails, nothing is saved and RaiseClosed is not raised.
        /// </summary>
        public bool Close(Point restoreLocation, Size restoreSize)
        {
            var result = applicationManager.RaiseClosing();
            if (result.Failed)
            {
                // Falls back to a generic message when the failure result carries an empty error
                // message.
                dialogs.Warning(result.ErrorMessage.IsEmpty ? "Can't close Studio Pro now. Please try again later." : result.ErrorMessage);
                return false;
            }

            // The restore values matter only on success. The caller supplies them as the bounds
            // the window should get back when it is not in the Normal state.
            var closeSucceeded = projectCloser.CloseProject(quitMode: true);
            if (closeSucceeded)
            {
                // Failsafe: Replace possibly minimized window location and size with what we expect.
                if (WindowState != WindowState.Normal)
                {
                    Location = restoreLocation;
                    Size = restoreSize;
                }

                SaveWindowCoordinates();
                modelerSettingsManager.SaveSettings();
                applicationManager.RaiseClosed();
            }

            return closeSucceeded;
        }

        public IMxDockViewModel MxDockViewModel { get; }

        public Point Location
        {
            get { return this.location; }
            set { this.SetField(ref this.location, value); }
        }

        public Size Size
        {
            get { return this.size; }
            set { this.SetField(ref this.size, value); }
        }

        public WindowState WindowState
        {
            get { return this.windowState; }
            set
            {
                // The maximized flag is written to the manager only when SetField returns true, so
                // assigning the same state again does not touch it.
                if (this.SetField(ref this.windowState, value))
                    this.mainWindowManager.IsMaximized = (this.windowState == WindowState.Maximized);
            }
        }

        private void LoadWindowCoordinates()
        {
            this.Location = new Point(this.mainWindowManager.Left, this.mainWindowManager.Top);
            this.Size = new Size(this.mainWindowManager.Width, this.mainWindowManager.Height);
            // The state is assigned to the field directly, bypassing the setter. This means
            // loading raises no change notification for it and does not write IsMaximized back to
            // the manager.
            this.windowState = this.mainWindowManager.IsMaximized ? WindowState.Maximized : WindowState.Normal;
        }

        private void SaveWindowCoordinates()
        {
            this.mainWindowManager.Left = this.Location.X;
            this.mainWindowManager.Top = this.Location.Y;
            this.mainWindowManager.Width = this.Size.Width;
            this.mainWindowManager.Height = this.Size.Height;
            this.mainWindowManager.IsMaximized = (this.WindowState == Eto.Forms.WindowState.Maximized);
            // Might be changed by maximizing the window
            this.mainWindowManager.SaveWindowCoordinates();
        }

        private Point location;
        private Size size;
        private WindowState windowState;
    }
}
