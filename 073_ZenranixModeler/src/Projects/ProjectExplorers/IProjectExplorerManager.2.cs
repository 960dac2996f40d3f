using System.Collections.Generic;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    using Zenranix.Common;

    public interface IProjectExplorerManager
    {
        /// <summary>
        /// Covers all selected documents; SelectedNamedDocuments narrows it to named ones.
        /// </summary>
        IEnumerable<IDocument> SelectedDocuments { get; }
        IEnumerable<INamedDocument> SelectedNamedDocuments { get; }

        /// <summary>
        /// True when more than one document is selected.
        /// </summary>
        bool MultipleDocumentsSelected { get; }

        ProjectExplorerControl InitLegacy(ProjectExplorerControl projectExplorerControl);

        /// <summary>
        /// Gets the currently selected folder, or the containing folder of the selected document.
        /// </summary>
        /// <returns>The currently selected folder or the selected document's containing folder.</returns>
        IFolder GetDeepestEditableContainerForSelection();

        /// <summary>
        /// Takes any element, so folders and documents can be selected alike.
        /// </summary>
        void SelectElement(object element);
        void ExpandNodeOf(object element);

        /// <summary>
        /// Ask CanHandleEditAction before calling HandleEditAction.
        /// </summary>
        bool CanHandleEditAction(EditAction editAction);
        void HandleEditAction(EditAction editAction);

        /// <summary>
        /// Sets the <paramref name="document"/> active in the explorer.
        /// </summary>
        /// <param name="document">The document to activate.</param>
        void SetActiveDocument(IDocument document);

        void Focus();
    }
}
