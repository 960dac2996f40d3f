/*
 * Holds the main window's location, size and state as bindable properties and moves them to and
 * from the window manager's stored coordinates. Init loads the stored values, and MainWindow binds
 * them two-way to the form. Close writes them back, saves settings and raises the
 * application-closed notice, but only after the project closer agrees. The view model also exposes
 * the dock view model whose title the form shows, and starts GUI plugins on request.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    [Service]
    internal class MainWindowViewModel : ViewModel, IMainWindowViewModel
    {
        private readonly IMainWindowManager mainWindowManager;
        private readonly IGuiPluginManager guiPluginManager;
        private readonly IApplicationManager applicationManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProjectCloser projectCloser;

        public MainWindowViewModel(IMainWindowManager mainWindowManager, IGuiPluginManager guiPluginManager,
                                   IApplicationManager applicationManager, IModelerSettingsManager modelerSettingsManager,
                                   IProjectCloser projectCloser, IMxDockViewModel mxDockViewModel)
        {
            this.mainWindowManager = mainWindowManager;
            this.guiPluginManager = guiPluginManager;
            this.applicationManager = applicationManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.projectCloser = projectCloser;

            this.MxDockViewModel = mxDockViewModel;
        }

        public void Init()
        {
            this.MxDockViewModel.Init();
            this.LoadWindowCoordinates();
        }

        public void InitGuiPlugins()
        {
            this.guiPluginManager.Init();
        }

        public bool Close(Point restoreLocation, Size restoreSize)
        {
            // CloseProject(true) may decline; then nothing is saved, and false tells MainWindow to
            // cancel the close.
            var result = this.projectCloser.CloseProject(true);
            if (result)
            {
                // When the window is not Normal, the restore bounds passed in replace the bound
                // values, so the saved coordinates are those of the normal window.
                if (this.WindowState != WindowState.Normal)
                {
                    this.Location = restoreLocation;
                    this.Size = restoreSize;
                }

                // Coordinates are handed to the manager before settings are saved, and the closed
                // notice is raised last.
                this.SaveWindowCoordinates();
                this.modelerSettingsManager.SaveSettings();
                this.applicationManager.RaiseClosed();
            }
            return result;
        }

        private void LoadWindowCoordinates()
        {
            this.Location = new Point(this.mainWindowManager.Left, this.mainWindowManager.Top);
            this.Size = new Size(this.mainWindowManager.Width, this.mainWindowManager.Height);
            // Only the maximized state is remembered; any other saved state opens as Normal.
            this.WindowState = this.mainWindowManager.IsMaximized ? WindowState.Maximized : WindowState.Normal;
        }

        private void SaveWindowCoordinates()
        {
            this.mainWindowManager.Left = this.Location.X;
            this.mainWindowManager.Top = this.Location.Y;
            this.mainWindowManager.Width = this.Size.Width;
            this.mainWindowManager.Height = this.Size.Height;
            // Minimized and any other non-maximized state are stored as not maximized.
            this.mainWindowManager.IsMaximized = this.WindowState == WindowState.Maximized;
            this.mainWindowManager.SaveWindowCoordinates();
        }

        public IMxDockViewModel MxDockViewModel { get; }

        /// <summary>
        /// Setters go through SetField, which raises the change notices that the two-way bindings
        /// in MainWindow rely on.
        /// </summary>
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
            set { this.SetField(ref this.windowState, value); }
        }

        private Point location;
        private Size size;
        private WindowState windowState;
    }
}
