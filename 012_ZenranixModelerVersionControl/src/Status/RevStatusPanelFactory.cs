/*
 * Builds RevStatusPanel instances. The class keeps the dependencies all panels share and adds the
 * one argument that differs per panel, the event listener. Because the panel's constructor is
 * internal, this factory is the path through which other code obtains a panel.
 */
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Status.Conflicts;
using Zenranix.Modeler.VersionControl.Status.States;

namespace Zenranix.Modeler.VersionControl.Status {
    /// <summary>
    /// Constructor parameters are all interfaces stored unchanged; this class adds no logic of its
    /// own besides Create.
    /// </summary>
    [Service]
    class RevStatusPanelFactory : IRevStatusPanelFactory {
        private readonly IProjectManager projectManager;
        private readonly IVersionControlConnector versionControlConnector;
        private readonly IProjectStatusRetriever projectStatusRetriever;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IStatusPanelNavigator statusPanelNavigator;
        private readonly IStatusPanelToolBarFactory statusPanelToolBarFactory;
        private readonly IRevStatusCommandsRetriever revStatusCommandsRetriever;
        private readonly IDocumentLevelStateSelector documentLevelStateSelector;
        private readonly IConflictResolverUI conflictResolverUI;
        private readonly IOptionProvider optionProvider;

        public RevStatusPanelFactory(
            IProjectManager projectManager,
            IVersionControlConnector versionControlConnector,
            IProjectStatusRetriever projectStatusRetriever,
            IStatusCacheManager statusCacheManager,
            IStatusPanelNavigator statusPanelNavigator,
            IStatusPanelToolBarFactory statusPanelToolBarFactory,
            IRevStatusCommandsRetriever revStatusCommandsRetriever,
            IDocumentLevelStateSelector documentLevelStateSelector,
            IConflictResolverUI conflictResolverUI,
            IOptionProvider optionProvider
        ) {
            this.projectManager = projectManager;
            this.versionControlConnector = versionControlConnector;
            this.projectStatusRetriever = projectStatusRetriever;
            this.statusCacheManager = statusCacheManager;
            this.statusPanelNavigator = statusPanelNavigator;
            this.statusPanelToolBarFactory = statusPanelToolBarFactory;
            this.revStatusCommandsRetriever = revStatusCommandsRetriever;
            this.documentLevelStateSelector = documentLevelStateSelector;
            this.conflictResolverUI = conflictResolverUI;
            this.optionProvider = optionProvider;
        }

        /// <summary>
        /// Each call returns a new panel. It passes the toolbar factory rather than a toolbar, so
        /// each panel creates its own toolbar in its constructor and no two panels share one. Only
        /// the listener varies between calls.
        /// </summary>
        public RevStatusPanel Create(IRevStatusPanelEventListener eventListener) {
            return new RevStatusPanel(
                projectManager,
                versionControlConnector,
                eventListener,
                projectStatusRetriever,
                statusCacheManager,
                statusPanelNavigator,
                statusPanelToolBarFactory,
                revStatusCommandsRetriever,
                documentLevelStateSelector,
                conflictResolverUI,
                optionProvider
            );
        }
    }
}
