using System.Collections.Generic;
using System.Drawing;
using Eto.Drawing;
using Image = System.Drawing.Image;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    using System.Windows.Forms;

    using Zenranix.Common;
    using Zenranix.Modeler.AppStoreConnector;
    using Zenranix.Modeler.Operations;
    using Zenranix.Modeler.Packages;

    /// <summary>
    /// Document, folder and module operations of the project explorer; explorer nodes receive it
    /// when created.
    /// </summary>
    public interface IExplorerOperations
    {
        // Explorer Manager
        IProjectExplorerManager ProjectExplorerManager { get; }

        /// <summary>
        /// An instance of <see cref="UsageFinder"/>.
        /// </summary>
        IUsageFinder UsageFinder { get; }

        /// <summary>
        /// Deletes all <paramref name="documents"/> and their children from the project.
        /// </summary>
        /// <param name="documents">The documents to delete.</param>
        void DeleteDocuments(IEnumerable<INamedDocument> documents);

        /// <summary>
        /// Duplicates the <paramref name="originalDocument"/> at the target folder.
        /// </summary>
        /// <param name="originalDocument">The original document.</param>
        INamedDocument DuplicateDocument(INamedDocument originalDocument, IFolder target);

        /// <summary>
        /// Batch form of DuplicateDocument; unlike the single form it returns nothing.
        /// </summary>
        void DuplicateDocuments(IEnumerable<INamedDocument> originalDocuments, IFolder target);

        /// <summary>
        /// Duplicates the document into the target folder and then opens the copy.
        /// </summary>
        void DuplicateDocumentAndOpen(INamedDocument original, IFolder target);

        /// <summary>
        /// Exports <paramref name="document"/> to file.
        /// </summary>
        /// <param name="document">The document to export.</param>
        void ExportDocument(INamedDocument document);

        /// <summary>
        /// Moves the <paramref name="document"/> and its children to the <paramref name="targetFolder"/>.
        /// </summary>
        /// <param name="document">The document to move.</param>
        /// <param name="targetFolder">Where to move the document to.</param>
        void MoveDocument(INamedDocument document, IFolder targetFolder);

        /// <summary>
        /// Moves the <paramref name="documents"/> and their children to the <paramref name="targetFolder"/>.
        /// </summary>
        void MoveDocuments(IEnumerable<INamedDocument> documents, IFolder targetFolder);

        /// <summary>
        /// Toggles the <see cref="INamedDocument.Excluded"/> property of all <paramref name="documents"/>.
        /// </summary>
        /// <param name="documents">The documents to toggle.</param>
        void ToggleExclusions(IEnumerable<INamedDocument> documents);

        /// <summary>
        /// Same copy operations as ICopyPaster offers.
        /// </summary>
        void CopyDocuments(IEnumerable<INamedDocument> documents);
        void CopyFolder(IConcreteFolder folder);

        void MoveFolder(IConcreteFolder subject, IFolder targetFolder);

        /// <summary>
        /// Adds a new folder inside the given container.
        /// </summary>
        void AddFolder(IFolder container);

        /// <summary>
        /// Without arguments the container and document type are not passed in, unlike the overload
        /// below.
        /// </summary>
        void AddDocument();

        void AddDocument(IFolder container, INamedDocumentTypeView documentTypeView);

        void SelectAndImportDocument(IFolder targetFolder);

        /// <summary>
        /// Returns the module created with the given name.
        /// </summary>
        IModule AddModule(IProject project, string name);

        /// <summary>
        /// Allows the user to select a module import source, imports that source and reflects changes in it in the source explorer
        /// </summary>
        void ImportModule(IProject project, HandlerInfo handlerInfo);

        void ExportProject(IProject project);

        /// <summary>
        /// Write the project's documentation to a ZIP file, either via a dialog or command line.
        /// </summary>
        /// <param name="project">The project to export</param>
        void ExportDocumentation(IProject project, string filePath);

        /// <summary>
        /// Only concrete folders can be deleted here, as with renaming and moving.
        /// </summary>
        void DeleteFolder(IConcreteFolder subject);

        /// <remarks>
        /// Renaming virtual folders (that is, Microflows, Site Map Documents etc.) is not possible.
        /// </remarks>
        /// <returns>
        /// True if the folder actually got renamed, false if the folder was not renamed. In the latter case, someone decided not
        /// to rename the folder, or system constraints did not allow the folder to be renamed.
        /// </returns>
        bool RenameFolder(IConcreteFolder folder, string newName);

        void ExportModule(IModule module);

        void DeleteModule(IModule module);

        /// <summary>
        /// after places moduleToMove after targetModule when true, before it otherwise.
        /// </summary>
        void MoveModule(IProject project, IModule moduleToMove, IModule targetModule, bool after);

        /// <summary>
        /// Reverts a changed storage unit to its last saved version.
        /// </summary>
        void RevertChangedDocument(IStorageUnit unit);

        /// <summary>
        /// Eto counterpart of GetIcon below; both take the same storage unit.
        /// </summary>
        Eto.Drawing.Image GetEtoIcon(IStorageUnit unit);

        /// <summary>
        /// Gets an icon for the passed storage unit.
        /// </summary>
        Image GetIcon(IStorageUnit unit);

        /// <summary>
        /// Generates overview pages the way they are defined in the bingo-howto
        /// </summary>
        void GenerateOverviewPages(IModule module);

        /// <summary>
        /// Builds the export menu entries offered for a module.
        /// </summary>
        IEnumerable<MenuItemModel> GetExportMenuItems(IModule module);

        /// <summary>
        /// Open a dialog to allow user to select container for the document.
        /// </summary>
        /// <returns>The container selected by user or null if dialog was canceled</returns>
        IFolder SelectFolder(IProject project);

        /// <summary>
        /// Check the errors in the project.
        /// </summary>
        /// <returns>True if project has no any errors</returns>
        bool CheckForErrors();
    }
}
