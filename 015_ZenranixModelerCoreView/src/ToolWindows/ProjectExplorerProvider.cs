/*
 * Service that registers the App Explorer as a tool window docked on the left and visible by
 * default. Init creates the view model, and the view is built from it through the factory the
 * first time it is requested. The two are then cached together. Init therefore has to run before
 * View or ProjectExplorer is read, since the view is created from whatever viewModel holds at that
 * moment.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    internal class ProjectExplorerProvider : ToolWindowProvider
    {
        /// <summary>
        /// Public identifier; Id returns it so other code can refer to this tool window by the
        /// constant.
        /// </summary>
        public const string ID = "ProjectExplorer";
        private readonly IProjectManager projectManager;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IExplorerOperations explorerOperations;
        private readonly ICrossPlatformYesNo crossPlatformYesNo;
        private readonly IProjectExplorerFactory projectExplorerFactory;
        private readonly IDialogs dialogs;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProjectTreeProvider projectTreeProvider;
        private ProjectExplorer view;
        private ProjectExplorerViewModel viewModel;

        public ProjectExplorerProvider(
            IProjectManager projectManager,
            IStatusCacheManager statusCacheManager,
            IExplorerOperations explorerOperations,
            ICrossPlatformYesNo crossPlatformYesNo,
            IProjectExplorerFactory projectExplorerFactory,
            IDialogs dialogs,
            ITabbedEditorManager tabbedEditorManager,
            IModelerSettingsManager modelerSettingsManager,
            IProjectTreeProvider projectTreeProvider)
        {
            this.projectManager = projectManager;
            this.statusCacheManager = statusCacheManager;
            this.explorerOperations = explorerOperations;
            this.crossPlatformYesNo = crossPlatformYesNo;
            this.projectExplorerFactory = projectExplorerFactory;
            this.dialogs = dialogs;
            this.tabbedEditorManager = tabbedEditorManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.projectTreeProvider = projectTreeProvider;
        }

        public override string Id => ProjectExplorerProvider.ID;
        public override string Title => "App Explorer";
        public override string MenuItemTitle => "&App Explorer";
        public override int MenuItemPosition => 0;
        public override bool DefaultIsVisible => true;
        public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Left;
        public override int Order => 0;
        public override IDockableWindowContent View => ProjectExplorer;
        public override IToolWindowContentViewModel ViewModel => viewModel;

        /// <summary>
        /// Always enabled in cross-platform mode; otherwise only when the setting for the new
        /// explorer is on.
        /// </summary>
        public override bool IsEnabled => 
            // Show project explorer by default in cross-platform, otherwise allow to opt in.
            this.crossPlatformYesNo.IsCrossPlatform || 
            this.modelerSettingsManager.Settings.EnableNewProjectExplorer;

        internal ProjectExplorer ProjectExplorer
        {
            get
            {
                // Created once and cached, so every later read returns the same view bound to the
                // same view model.
                if (view == null)
                {
                    view = projectExplorerFactory.Create(viewModel);
                }

                return view;
            }
        }

        /// <summary>
        /// The view model gets a delegate rather than the command itself. The view is then created
        /// only when the command is first requested, which breaks the cycle between a view model
        /// that needs the view's command and a view that needs the view model.
        /// </summary>
        public override void Init() =>
            this.viewModel = new ProjectExplorerViewModel(
                this.projectManager,
                this.statusCacheManager,
                this.explorerOperations,
                this.dialogs,
                this.tabbedEditorManager,
                this.modelerSettingsManager,
                this.projectTreeProvider,
                () => this.ProjectExplorer.HandleEditCommand);
    }
}
