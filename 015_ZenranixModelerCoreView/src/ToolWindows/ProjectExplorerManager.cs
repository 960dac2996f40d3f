/*
 * Service behind IProjectExplorerManager that forwards every query and action to the explorer view
 * model. It looks that view model up through the tool-window manager on each access instead of
 * storing it, so it always reaches whatever instance the tool window currently has. Selection,
 * focus, expansion and edit commands all act on that same object.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    /// <summary>
    /// Routes explorer actions to the cross-platform view model. (The legacy WinForms control and its
    /// InitLegacy are of the older generation: 073's ProjectExplorerControl, not built; the built
    /// IProjectExplorerManager has no InitLegacy.)
    /// </summary>
    [Service]
    internal class ProjectExplorerManager : IProjectExplorerManager
    {
        private readonly Core.Gui.IToolWindowManager toolWindowManager;

        public ProjectExplorerManager(Core.Gui.IToolWindowManager toolWindowManager) =>
            this.toolWindowManager = toolWindowManager;

        /// <summary>
        /// Resolved on every use; this needs the tool window's view model to be registered before
        /// any member here is called.
        /// </summary>
        private ProjectExplorerViewModel ProjectExplorerViewModel => this.toolWindowManager.GetToolWindowViewModel<ProjectExplorerViewModel>();

        public IFolder GetDeepestEditableContainerForSelection() =>
            this.ProjectExplorerViewModel.GetDeepestEditableContainerForSelection();

        public IEnumerable<IDocument> SelectedDocuments => this.ProjectExplorerViewModel.SelectedDocuments;

        public IEnumerable<INamedDocument> SelectedNamedDocuments => this.SelectedDocuments.OfType<INamedDocument>();

        /// <summary>
        /// Enumerates the selected documents each time it is read, and counts them to compare with
        /// one.
        /// </summary>
        public bool MultipleDocumentsSelected => this.SelectedDocuments.Count() > 1;

        public void SelectElement(object element)
        {
            this.ProjectExplorerViewModel.SelectedElement = element;
        }

        public void Focus()
        {
            this.ProjectExplorerViewModel.Focus();
        }

        public void ExpandNodeOf(object element)
        {
            this.ProjectExplorerViewModel.ExpandNodeOf(element);
        }

        /// <summary>
        /// Checks and runs edit actions through the same command object, so CanHandleEditAction
        /// mirrors what HandleEditAction will accept.
        /// </summary>
        public bool CanHandleEditAction(EditAction editAction) =>
            this.ProjectExplorerViewModel.HandleEditCommand.CanExecute(editAction);

        public void HandleEditAction(EditAction editAction)
        {
            this.ProjectExplorerViewModel.HandleEditCommand.Execute(editAction);
        }

        /// <summary>
        /// Marking the active document works the same way as SelectElement: it selects the document
        /// in the tree.
        /// </summary>
        public void SetActiveDocument(IDocument document)
        {
            this.ProjectExplorerViewModel.SelectedElement = document;
        }
    }
}
