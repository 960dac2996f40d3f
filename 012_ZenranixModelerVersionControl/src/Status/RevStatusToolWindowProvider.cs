/*
 * Provides the Changes tool window, docked on the right and visible by default. The provider
 * receives every service the status panel uses and holds them only to pass them on. Init builds
 * the view model, then the Eto view, which receives the view model and all fourteen services. View
 * and ViewModel return null until Init has run, so Init must be called before the window's content
 * is used.
 */
using Eto.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using IToolWindowContentViewModel = Zenranix.Modeler.Core.View.ToolWindows.IToolWindowContentViewModel;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status.Conflicts;
using Zenranix.Modeler.VersionControl.Status.States;

namespace Zenranix.Modeler.VersionControl.Status
{
    [Service]
    internal class RevStatusToolWindowProvider : ToolWindowProvider
    {
        /// <summary>
        /// Returned by Id, so this constant is the identifier of the window.
        /// </summary>
        public const string ID = "Status";

        /// <summary>
        /// None of these services is used by the provider itself; each is held only so that Init
        /// can forward it to the view.
        /// </summary>
        private readonly IProjectManager projectManager;
        private readonly IVersionControlManager versionControlManager;
        private readonly IProjectStatusRetriever projectStatusRetriever;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IStatusPanelNavigator statusPanelNavigator;
        private readonly IStatusPanelToolBarFactory statusPanelToolBarFactory;
        private readonly IRevStatusCommandsRetriever revStatusCommandsRetriever;
        private readonly IDocumentLevelStateSelector documentLevelStateSelector;
        private readonly IConflictResolverUI conflictResolverUI;
        private readonly IMergingDocumentsManager mergingDocumentsManager;
        private readonly IConflictResolutionManager conflictResolutionManager;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IRevUtil revUtil;
        private readonly IMergingDocumentCloseBehavior mergingDocumentCloseBehavior;
        /// <summary>
        /// Assigned only in Init; until then, View and ViewModel return null.
        /// </summary>
        private RevStatusControlEto view;
        private RevStatusToolWindowViewModel viewModel;

        public RevStatusToolWindowProvider(IProjectManager projectManager,
            IVersionControlManager versionControlManager,
            IProjectStatusRetriever projectStatusRetriever,
            IStatusCacheManager statusCacheManager,
            IStatusPanelNavigator statusPanelNavigator,
            IStatusPanelToolBarFactory statusPanelToolBarFactory,
            IRevStatusCommandsRetriever revStatusCommandsRetriever,
            IDocumentLevelStateSelector documentLevelStateSelector,
            IConflictResolverUI conflictResolverUI,
            IMergingDocumentsManager mergingDocumentsManager,
            IConflictResolutionManager conflictResolutionManager,
            ITabbedEditorManager tabbedEditorManager,
            IRevUtil revUtil,
            IMergingDocumentCloseBehavior mergingDocumentCloseBehavior)
        {
            this.projectManager = projectManager;
            this.versionControlManager = versionControlManager;
            this.projectStatusRetriever = projectStatusRetriever;
            this.statusCacheManager = statusCacheManager;
            this.statusPanelNavigator = statusPanelNavigator;
            this.statusPanelToolBarFactory = statusPanelToolBarFactory;
            this.revStatusCommandsRetriever = revStatusCommandsRetriever;
            this.documentLevelStateSelector = documentLevelStateSelector;
            this.conflictResolverUI = conflictResolverUI;
            this.mergingDocumentsManager = mergingDocumentsManager;
            this.conflictResolutionManager = conflictResolutionManager;
            this.tabbedEditorManager = tabbedEditorManager;
            this.revUtil = revUtil;
            this.mergingDocumentCloseBehavior = mergingDocumentCloseBehavior;
        }

        public override string Id => ID;
        public override string Title => "Changes";
        /// <summary>
        /// The ampersand marks the letter after it, h, as the menu access key.
        /// </summary>
        public override string MenuItemTitle => "C&hanges";
        public override int MenuItemPosition => 1;
        public override bool DefaultIsVisible => true;
        public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Right;
        public override int Order => 1;
        public override IDockableWindowContent View => view;
        public override IToolWindowContentViewModel ViewModel => viewModel;
        public override bool IsEnabled => true;

        public override void Init()
        {
            // Created first because the view's constructor takes it as its first argument.
            viewModel = new RevStatusToolWindowViewModel();
            // The services are passed exactly as the constructor received them. Calling Init again
            // replaces both the view and the view model with new instances.
            view = new RevStatusControlEto(viewModel,
                projectManager,
                versionControlManager,
                projectStatusRetriever,
                statusCacheManager,
                statusPanelNavigator,
                statusPanelToolBarFactory,
                revStatusCommandsRetriever,
                documentLevelStateSelector,
                conflictResolverUI,
                mergingDocumentsManager,
                conflictResolutionManager,
                tabbedEditorManager,
                revUtil,
                mergingDocumentCloseBehavior);
        }
    }
}
