/*
 * Service that holds the dependencies a ProjectExplorer view needs and builds a new view for a
 * given view model on each Create call. Callers never deal with those services themselves. Each
 * view built here shares the same service instances this factory was given.
 */
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    internal class ProjectExplorerFactory : IProjectExplorerFactory
    {

        private readonly Core.Gui.IDocumentManager documentManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IExplorerOperations explorerOperations;
        private readonly IProjectManager projectManager;
        private readonly IDragDropHelper dragDropHelper;
        private readonly ICopyPaster copyPaster;

        public ProjectExplorerFactory(
            Core.Gui.IDocumentManager documentManager,
            IModelerSettingsManager modelerSettingsManager,
            IExplorerOperations explorerOperations,
            IProjectManager projectManager,
            IDragDropHelper dragDropHelper,
            ICopyPaster copyPaster)
        {

            this.documentManager = documentManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.explorerOperations = explorerOperations;
            this.projectManager = projectManager;
            this.dragDropHelper = dragDropHelper;
            this.copyPaster = copyPaster;
        }

        /// <summary>
        /// Every call returns a fresh view, so any caching is up to the caller.
        /// </summary>
        public ProjectExplorer Create(ProjectExplorerViewModel projectExplorerViewModel) =>
            new ProjectExplorer(
                projectExplorerViewModel,
                this.documentManager,
                this.modelerSettingsManager,
                this.explorerOperations,
                this.projectManager,
                this.dragDropHelper,
                this.copyPaster);
    }
}
