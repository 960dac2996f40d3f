/*
 * Builds project explorer views from one fixed set of services. The constructor stores the
 * services once, and each Create call returns a new ProjectExplorer that wraps the given view
 * model together with those same service instances.
 */
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.DragDrop;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    internal class ProjectExplorerFactory : IProjectExplorerFactory
    {
        private readonly IDocumentManager documentManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IExplorerOperations explorerOperations;
        private readonly IProjectManager projectManager;
        private readonly IDragDropHelper dragDropHelper;
        private readonly ICopyPaster copyPaster;
        private readonly IGuiThreadExecutor guiThreadExecutor;

        /// <summary>
        /// Dependencies are stored as given, with no null checks here.
        /// </summary>
        public ProjectExplorerFactory(
            IDocumentManager documentManager,
            IModelerSettingsManager modelerSettingsManager,
            IExplorerOperations explorerOperations,
            IProjectManager projectManager,
            IDragDropHelper dragDropHelper,
            ICopyPaster copyPaster,
            IGuiThreadExecutor guiThreadExecutor)
        {
            this.documentManager = documentManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.explorerOperations = explorerOperations;
            this.projectManager = projectManager;
            this.dragDropHelper = dragDropHelper;
            this.copyPaster = copyPaster;
            this.guiThreadExecutor = guiThreadExecutor;
        }

        /// <summary>
        /// Every call creates a new view. A caller that needs one shared view must keep it, as
        /// ProjectExplorerProvider does with its lazily cached view.
        /// </summary>
        public ProjectExplorer Create(ProjectExplorerViewModel projectExplorerViewModel)
        {
            return new ProjectExplorer(projectExplorerViewModel, documentManager, modelerSettingsManager, explorerOperations, projectManager, dragDropHelper, copyPaster, guiThreadExecutor);
        }
    }
}
