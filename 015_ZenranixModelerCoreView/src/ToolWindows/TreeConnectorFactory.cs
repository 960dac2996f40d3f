using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    /// <summary>
    /// Builds the Connector tool window's tree with the services taken at construction; the
    /// content provider makes it once, when it is first shown.
    /// </summary>
    [Service]
    internal class TreeConnectorFactory : ITreeConnectorFactory
    {
        private readonly IProjectManager projectManager;
        private readonly IDragDropHelper dragDropHelper;
        private readonly IDocumentManager documentManager;
        private readonly ITabbedEditorManager tabbedEditorManager;

        public TreeConnectorFactory(
            IProjectManager projectManager,
            IDragDropHelper dragDropHelper,
            IDocumentManager documentManager,
            ITabbedEditorManager tabbedEditorManager)
        {
            this.projectManager = projectManager;
            this.dragDropHelper = dragDropHelper;
            this.documentManager = documentManager;
            this.tabbedEditorManager = tabbedEditorManager;
        }

        public TreeConnectorBase Create() =>
            new TreeConnector(
                this.projectManager,
                this.dragDropHelper,
                this.documentManager,
                this.tabbedEditorManager);
    }
}
