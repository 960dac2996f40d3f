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
    /// Routes explorer actions to the legacy control once InitLegacy has registered one, otherwise
    /// to the cross-platform view model.
    /// </summary>
    [Service]
    internal class ProjectExplorerManager : IProjectExplorerManager
    {
        private readonly Core.Gui.IToolWindowManager toolWindowManager;
        [CanBeNull] private ProjectExplorerControl projectExplorerLegacyControl;

        public ProjectExplorerManager(Core.Gui.IToolWindowManager toolWindowManager) =>
            this.toolWindowManager = toolWindowManager;

        /// <summary>
        /// Looked up on each access rather than stored, so it reflects the tool window manager's
        /// current view model.
        /// </summary>
        private ProjectExplorerViewModel ProjectExplorerViewModel => this.toolWindowManager.GetToolWindowViewModel<ProjectExplorerViewModel>();

        public ProjectExplorerControl InitLegacy(ProjectExplorerControl legacyControl)
        {
            this.projectExplorerLegacyControl = legacyControl;
            return this.projectExplorerLegacyControl;
        }

        /// <summary>
        /// A null result from the legacy control also falls back to the view model.
        /// </summary>
        public IFolder GetDeepestEditableContainerForSelection() =>
            this.projectExplorerLegacyControl?.GetDeepestFolderOrModuleFromSelection() ??
            this.ProjectExplorerViewModel.GetDeepestEditableContainerForSelection();

        public IEnumerable<IDocument> SelectedDocuments =>
            this.projectExplorerLegacyControl == null
                ? this.ProjectExplorerViewModel.SelectedDocuments
                : this.projectExplorerLegacyControl.SelectedNodes.OfType<DocumentNode>().Select(n => n.Document);

        public IEnumerable<INamedDocument> SelectedNamedDocuments => this.SelectedDocuments.OfType<INamedDocument>();

        /// <summary>
        /// Enumerates the whole selection; fine for small selections.
        /// </summary>
        public bool MultipleDocumentsSelected => this.SelectedDocuments.Count() > 1;

        public void SelectElement(object element)
        {
            if (this.projectExplorerLegacyControl != null)
            {
                this.projectExplorerLegacyControl.SelectObject(element);
                return;
            }

            this.ProjectExplorerViewModel.SelectedElement = element;
        }

        public void Focus()
        {
            if (this.projectExplorerLegacyControl != null)
            {
                // this does nothing for now, it would require further refactorings
                return;
            }

            this.ProjectExplorerViewModel.Focus();
        }

        public void ExpandNodeOf(object element)
        {
            if (this.projectExplorerLegacyControl != null)
            {
                this.projectExplorerLegacyControl.ExpandNodeOf(element);
                return;
            }

            this.ProjectExplorerViewModel.ExpandNodeOf(element);
        }

        /// <summary>
        /// When the legacy control is present its answer is used, falling back to the view model
        /// only if that control is absent.
        /// </summary>
        public bool CanHandleEditAction(EditAction editAction) => 
            this.projectExplorerLegacyControl?.CanHandleEditAction(editAction) ??
            this.ProjectExplorerViewModel.HandleEditCommand.CanExecute(editAction);

        public void HandleEditAction(EditAction editAction)
        {
            if (this.projectExplorerLegacyControl != null)
            {
                this.projectExplorerLegacyControl.HandleEditAction(editAction);
                return;
            }

            this.ProjectExplorerViewModel.HandleEditCommand.Execute(editAction);
        }

        public void SetActiveDocument(IDocument document)
        {
            if (this.projectExplorerLegacyControl != null)
            {
                this.projectExplorerLegacyControl.SetActiveDocument(document);
                return;
            }
            this.ProjectExplorerViewModel.SelectedElement = document;
        }
    }
}
