/*
 * Builds and runs the application's main form. Init must be called once after construction: it
 * initializes the window view model so the saved coordinates are loaded, binds title, location,
 * size and state to it, and subscribes to window-manager, transaction and form events. It then
 * initializes the dock, app store, dashboard and GUI plugins, installs the main menu through the
 * platform handler, builds the content, and raises the application-started notice. After that,
 * manager events drive flashing and full-screen switching through the handler, global transaction
 * commits trigger document saves, and the view model approves or cancels closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.AppStore;
using Zenranix.Modeler.Core.View.CrossPlatform.Dashboard;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Core.View.StatusBars;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Undo;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using System.ComponentModel;
using Zenranix.Modeler.UserManagement;
using Zenranix.Common;
using Application = Eto.Forms.Application;
using Zenranix.Modeler.Undo;
using HorizontalAlignment = Eto.Forms.HorizontalAlignment;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    /// <summary>
    /// The Handler attribute ties this form to a platform implementation of IMainWindowHandler,
    /// which does the menu and full-screen work the form hands off.
    /// </summary>
    [Handler(typeof(IMainWindowHandler))]
    internal sealed class MainWindow : Form
    {
        /// <summary>
        /// Platform operations the form routes through its handler; IsMaximizedFullScreenTransition
        /// lets OnWindowStateChanged ignore the Normal state seen during such a switch.
        /// </summary>
        public interface IMainWindowHandler
        {
            bool IsMaximizedFullScreenTransition { get; }
            void SetMainMenu(MenuBar mainMenu);
            void EnterFullScreenMode();
            void ExitFullScreenMode();
        }

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IDockControlViewModel dockControlViewModel;
        private readonly IMainWindowViewModel mainWindowViewModel;
        private readonly IMainMenuFactory mainMenuFactory;
        private readonly IMainMenuViewModel mainMenuViewModel;
        private readonly IWindowFlasher windowFlasher;
        private readonly IStatusBarFactory statusBarFactory;

        private readonly IMainWindowManager mainWindowManager;

        private readonly IApplicationManager applicationManager;
        private readonly IGlobalTransactionManager globalTransactionManager;
        private readonly IProjectManager projectManager;
        private readonly IUpdaterFactory updaterFactory;
        private readonly IMergingDocumentsManager mergingDocumentsManager;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IDashboardManager dashboardManager;
        private readonly IAppStoreManager appStoreManager;

        /// <summary>
        /// Typed view of the platform handler registered for IMainWindowHandler.
        /// </summary>
        private IMainWindowHandler Handler => (IMainWindowHandler)base.Handler;

        public MainWindow(IDockControlViewModel dockControlViewModel, IMainWindowViewModel mainWindowViewModel,
                          IMainMenuFactory mainMenuFactory, IWindowFlasher windowFlasher,
                          IStatusBarFactory statusBarFactory, IMainWindowManager mainWindowManager,
                          IApplicationManager applicationManager,
                          IGlobalTransactionManager globalTransactionManager,
                          IProjectManager projectManager, IUpdaterFactory updaterFactory,
                          IMergingDocumentsManager mergingDocumentsManager,
                          IGuiThreadExecutor guiThreadExecutor,
                          IDashboardManager dashboardManager,
                          IAppStoreManager appStoreManager,
                          IMainMenuViewModel mainMenuViewModel)
        {
            this.mainMenuViewModel = mainMenuViewModel;
            this.dockControlViewModel = dockControlViewModel;
            this.mainWindowViewModel = mainWindowViewModel;
            this.mainMenuFactory = mainMenuFactory;
            this.windowFlasher = windowFlasher;
            this.statusBarFactory = statusBarFactory;
            this.mainWindowManager = mainWindowManager;
            this.applicationManager = applicationManager;
            this.globalTransactionManager = globalTransactionManager;
            this.projectManager = projectManager;
            this.updaterFactory = updaterFactory;
            this.mergingDocumentsManager = mergingDocumentsManager;
            this.guiThreadExecutor = guiThreadExecutor;
            this.dashboardManager = dashboardManager;
            this.appStoreManager = appStoreManager;
        }

        public void Init()
        {
            // Saved coordinates are loaded into the view model before the bindings below are made,
            // so the form starts from the saved location, size and state instead of pushing its
            // own defaults into the view model.
            this.mainWindowViewModel.Init();

            // Applies the named style registered by MainWindowStyling, which gives the form its
            // 300x300 minimum size.
            this.Style = MainWindowStyling.MAIN_WINDOW_STYLE;

            this.DataContext = this.mainWindowViewModel;

            // Title flows one way from the dock view model. Location, size and window state are
            // two-way, so moves and resizes reach the view model, which persists them in Close.
            this.Bind(mw => mw.Title,           this.mainWindowViewModel, vm => vm.MxDockViewModel.Title,  DualBindingMode.OneWay);
            this.Bind(mw => mw.Location,        this.mainWindowViewModel, vm => vm.Location,        DualBindingMode.TwoWay);
            this.Bind(mw => mw.Size,            this.mainWindowViewModel, vm => vm.Size,            DualBindingMode.TwoWay);
            this.Bind(mw => mw.WindowState,     this.mainWindowViewModel, vm => vm.WindowState,     DualBindingMode.TwoWay);

            logger.Debug($"Loading main window. Location is ({this.Location})");
            logger.Debug($"Loading main window. Size is ({this.Size})");
            logger.Debug($"Loading main window. Window state is '{this.WindowState}'");

            // GotFocus reports activation to the manager, and Closing is routed to OnClose, which
            // may cancel it.
            this.mainWindowManager.RequestFlashWindow += this.OnRequestFlashWindow;
            this.mainWindowManager.FullScreenChanged += this.OnFullScreenChanged;
            this.globalTransactionManager.AfterCommit += this.AfterGlobalTransactionCommit;
            this.GotFocus += (s, e) => this.mainWindowManager.RaiseActivated();
            this.Closing += (s, e) => this.OnClose(e);
            this.WindowStateChanged += this.OnWindowStateChanged;

            // These run before the menu and content are built, so the DockControl made in
            // CreateContent receives an already initialized view model.
            this.dockControlViewModel.Init();
            this.appStoreManager.Init();
            this.dashboardManager.Init();
            this.dashboardManager.ShowMyApps();
            this.mainWindowViewModel.InitGuiPlugins();

            // The first menu bar comes from the factory; later rebuilds construct MainMenu from
            // the view model directly.
            this.Handler.SetMainMenu(this.mainMenuFactory.Create());
            // Items registered later (the extensions' menus as they load and unload) come in a menu bar built again over
            // the same items: gathering them again would register the providers' menus twice.
            this.mainMenuViewModel.MenuItemsChanged += () => this.Handler.SetMainMenu(new MainMenu(this.mainMenuViewModel));
            this.Content = this.CreateContent();

            // Started is raised only after the menu and content exist.
            this.applicationManager.RaiseStarted();
            this.mainWindowManager.FlashMainWindow();
        }

        private void OnRequestFlashWindow()
        {
            // Invoke runs the focus check and the flash on the UI thread; a window that already
            // has focus is not flashed.
            Application.Instance.Invoke(() =>
            {
                if (!this.HasFocus)
                {
                    this.windowFlasher.FlashWindow(this);
                }
            });
        }

        private void OnFullScreenChanged()
        {
            // Mirrors the manager's full-screen flag onto the platform window.
            if (this.mainWindowManager.IsFullScreen)
            {
                this.Handler.EnterFullScreenMode();
            }
            else
            {
                this.Handler.ExitFullScreenMode();
            }
        }

        private void OnWindowStateChanged(object sender, EventArgs e)
        {
            // A Normal state outside a handler transition clears the manager's full-screen flag so
            // it matches the window; during the transition Normal is only a passing state and is
            // ignored.
            if (this.WindowState == WindowState.Normal && !this.Handler.IsMaximizedFullScreenTransition)
            {
                this.mainWindowManager.IsFullScreen = false;
            }
        }

        private void AfterGlobalTransactionCommit(AfterGlobalTransactionEventArgs eventArgs)
        {
            // With no project open the commit is ignored and nothing is saved.
            var changedUndoManagers = eventArgs.AffectedUndoManagers;
            if (this.projectManager.Project == null)
            {
                return;
            }

            // Candidates are every document stored in the project plus the documents being merged;
            // only those whose undo manager took part in the commit are kept.
            var changedDocuments = this.projectManager.Project.GetAllStorageObjects<IDocument>()
                                       .Concat(this.mergingDocumentsManager.GetMergingDocuments())
                                       .Where(d => changedUndoManagers.Contains(d.UndoManager))
                                       .ToList();
            if (changedDocuments.Count == 0)
            {
                return;
            }
            // A single changed document whose undo manager is enabled is left unsaved here. For
            // example, one document with undo disabled, or two changed documents of any kind, go
            // on to be saved.
            if (changedDocuments.Count == 1 && changedDocuments[0].UndoManager.Enabled)
            {
                return;
            }
            // The updater saves the whole list inside a progress operation run through the GUI
            // thread executor.
            var updater = this.updaterFactory.Create(this.projectManager.Project);
            this.guiThreadExecutor.Execute(() => ProgressUtil.Do(true, false, info => updater.SaveDocuments(changedDocuments, info)));
        }

        private void OnClose(CancelEventArgs e)
        {
            // RestoreBounds gives the normal-state bounds even when the form is maximized, so the
            // view model can persist those instead of the maximized geometry. If Close returns
            // false, the project close was declined, closing is cancelled and the window stays
            // open.
            var close = this.mainWindowViewModel.Close(this.RestoreBounds.Location, this.RestoreBounds.Size);
            if (close)
            {
                logger.Debug($"Closing main window. Location is ({this.Location})");
                logger.Debug($"Closing main window. Size is ({this.Size})");
                logger.Debug($"Closing main window. Window state is '{this.WindowState}'");
            }
            e.Cancel = !close;
        }

        private StackLayout CreateContent()
        {
            var result = new StackLayout
            {
                Style = MainWindowStyling.DOCK_CONTROL_STYLE
            };

            var dockControl = new DockControl(this.dockControlViewModel);
            dockControl.Init();
            // The dock control is added with expand set to true, so it takes all spare height; the
            // status bar below it, added with expand false, keeps its own height.
            result.Items.Add(new StackLayoutItem(dockControl, HorizontalAlignment.Stretch, true));

            var statusBar = this.statusBarFactory.Create();
            result.Items.Add(new StackLayoutItem(statusBar, HorizontalAlignment.Stretch, false));

            return result;
        }
    }
}
