using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    public interface IProjectExplorerManager
    {
        IEnumerable<IDocument> SelectedDocuments { get; }
        IEnumerable<INamedDocument> SelectedNamedDocuments { get; }
        bool MultipleDocumentsSelected { get; }

        /// <summary>
        /// Gives the innermost editable folder for the current selection, as an IFolder rather than
        /// a document.
        /// </summary>
        IFolder GetDeepestEditableContainerForSelection();
        
        void SelectElement(object element);
        void ExpandNodeOf(object element);
        
        bool CanHandleEditAction(EditAction editAction);
        void HandleEditAction(EditAction editAction);
        
        void Focus();

        /// <summary>
        /// Marks the document whose editor is shown as the active one in the explorer.
        /// </summary>
        void SetActiveDocument(IDocument document);
    }
}
