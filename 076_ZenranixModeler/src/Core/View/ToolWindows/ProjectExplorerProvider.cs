/*
 * Registers the project explorer as a left-docked tool window titled App Explorer and owns its
 * view model and view. Init creates the view model. The factory builds the view lazily, the first
 * time View or the view model's edit command is needed, so Init must run first or the factory
 * receives a null view model. The window is enabled only on Windows, and only when neither the
 * command-line option nor the setting turns on the web app explorer. The selection strategy limits
 * multi-selection in the tree to draggable named documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    /// <summary>
    /// Provider for the Project Explorer.
    /// </summary>
    [Service]
    internal class ProjectExplorerProvider : ToolWindowProvider
    {
        private const string ID = "ProjectExplorer";

        private readonly bool isOptionSpecified;
        private readonly bool isExperimentalOptionChecked;
        private readonly IProjectManager projectManager;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IExplorerOperations explorerOperations;
        private readonly IProjectExplorerFactory projectExplorerFactory;
        private readonly IProjectTreeProvider projectTreeProvider;

        private ProjectExplorer view;
        private ProjectExplorerViewModel viewModel;

        public ProjectExplorerProvider(IOptionProvider optionProvider, IModelerSettingsManager modelerSettingsManager, IProjectManager projectManager, IStatusCacheManager statusCacheManager, IExplorerOperations explorerOperations,
            IProjectExplorerFactory projectExplorerFactory, IProjectTreeProvider projectTreeProvider)
        {
            // Both flags are read once here, so changing the setting later does not change
            // IsEnabled for this instance.
            isOptionSpecified = optionProvider.Options.IsOptionSpecified<EnableWebAppExplorer>();
            isExperimentalOptionChecked = modelerSettingsManager.Settings.EnableWebAppExplorer;
            this.projectManager = projectManager;
            this.statusCacheManager = statusCacheManager;
            this.explorerOperations = explorerOperations;
            this.projectExplorerFactory = projectExplorerFactory;
            this.projectTreeProvider = projectTreeProvider;
        }

        public override string Id => ID;

        public override LocalizableString Title => (LocalizableString)"App Explorer";

        public override LocalizableString MenuItemTitle => (LocalizableString)"&App Explorer";

        public override int MenuItemPosition => 0;

        /// <summary>
        /// The window is visible by default exactly when it is enabled.
        /// </summary>
        public override bool DefaultIsVisible => IsEnabled;

        public override DockPosition DefaultDockPosition => DockPosition.Left;

        public override int Order => 0;

        public override IDockableWindowContent View => ProjectExplorer;

        public override IToolWindowContentViewModel ViewModel => viewModel;

        public override bool IsEnabled => OperatingSystem.IsWindows() && !isOptionSpecified && !isExperimentalOptionChecked;

        /// <summary>
        /// The view is created once and cached; later reads return the same view.
        /// </summary>
        private ProjectExplorer ProjectExplorer => view ??= projectExplorerFactory.Create(viewModel);

        public override void Init()
        {
            // The edit command is passed as a delegate so the view model can exist before the
            // view; calling it creates the view if there is none yet.
            viewModel = new ProjectExplorerViewModel(projectManager, statusCacheManager, explorerOperations, projectTreeProvider, () => ProjectExplorer.HandleEditCommand);
        }
    }

    internal class ProjectExplorerSelectionStrategy<TElement> : SameParentSelectionStrategy where TElement : class
    {
        /// <summary>
        /// Multi-selection needs the base strategy's consent. When a selection already exists,
        /// every selected item and the new one must also be draggable named documents. A null
        /// current list skips that second check.
        /// </summary>
        public override bool CanMultiSelect(IReadOnlyList<ITreeItemViewModel> currentlySelectedItems, ITreeItemViewModel selectingItem)
        {
            return base.CanMultiSelect(currentlySelectedItems, selectingItem)
                && (currentlySelectedItems == null
                    || (currentlySelectedItems.All(CanSelectItem) && CanSelectItem(selectingItem)));
        }

        private static bool CanSelectItem(ITreeItemViewModel item)
        {
            // An item can't join a multi-selection if its node isn't an INamedDocumentNode, or is
            // one with IsDraggable false.
            return item.GetNode<TElement>() is INamedDocumentNode { IsDraggable: true };
        }
    }
}
