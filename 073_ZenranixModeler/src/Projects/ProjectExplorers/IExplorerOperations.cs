using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers;

public interface IExplorerOperations
{
    IProjectExplorerManager ProjectExplorerManager { get; }
    IUsageFinder UsageFinder { get; }
    bool IsDevModeEnabled { get; }

    /// <summary>
    /// Returns the document "add" options organized by category.
    /// </summary>
    IReadOnlyList<(string category, IReadOnlyList<AddDocumentItem> items)> GetAddDocumentItems();

    void DeleteDocuments(IEnumerable<INamedDocument> documents);
    void DuplicateDocuments(IEnumerable<INamedDocument> documents, IFolder targetFolder);
    void ExportDocument(INamedDocument document);
    void MoveDocuments(IEnumerable<INamedDocument> documents, IFolder targetFolder);

    // called by the drag-and-drop handler and the explorer control of the other generation
    void MoveDocument(INamedDocument document, IFolder targetFolder);
    INamedDocument DuplicateDocument(INamedDocument original, IFolder target);
    void DuplicateDocumentAndOpen(INamedDocument original, IFolder target);

    /// <summary>
    /// One flag applies to every given document: true excludes them all, false includes them all.
    /// </summary>
    void ToggleExclusions(IEnumerable<INamedDocument> documents, bool exclusion);

    /// <summary>
    /// Same signatures as the copy methods on ICopyPaster.
    /// </summary>
    void CopyDocuments(IEnumerable<INamedDocument> documents);
    void CopyFolder(IConcreteFolder folder);

    void MoveFolder(IConcreteFolder subject, IFolder targetFolder);

    /// <summary>
    /// Add a new folder to a folder (wrapper around IFolder.AddFolder)
    /// </summary>
    IFolder AddFolder(IFolder container);

    /// <summary>
    /// Add a document to a folder (wrapper around IFolder.AddDocument)
    /// </summary>
    void AddDocument(IFolder container, INamedDocument document);

    /// <summary>
    /// Creates the tree representation of the given project.
    /// </summary>
    IReadOnlyList<INode> CreateProjectTree();

    void SelectAndImportDocument(IFolder targetFolder);

    /// <summary>
    /// Returns the new module, unlike ImportModule, which returns nothing.
    /// </summary>
    IModule AddModule(IProject project, string name);
    void ImportModule(IProject project, string moduleFilePath);
    void ExportProject(IProject project);
    void ExportDocumentation(IProject project, string filePath);
    void DeleteFolder(IConcreteFolder subject);

    /// <summary>
    /// Renames the folder.
    /// </summary>
    bool RenameFolder(IConcreteFolder folder, string newName);

    void ExportModule(IModule module);
    void DeleteModule(IModule module);
    /// <summary>
    /// after decides whether moduleToMove lands after or before targetModule.
    /// </summary>
    void MoveModule(IProject project, IModule moduleToMove, IModule targetModule, bool after);
    void RevertChangedDocument(IStorageUnit unit);
    Image GetEtoIcon(IStorageUnit unit, bool makeSemiTransparent = false);
    /// <summary>
    /// This overload takes a type, so an icon can be fetched without an instance.
    /// </summary>
    Image GetEtoIcon(System.Type unitType, bool makeSemiTransparent = false);
    /// <summary>
    /// languageCode picks the language the overview pages are generated for.
    /// </summary>
    void GenerateOverviewPages(IModule module, string languageCode);

    /// <summary>
    /// Returns the selected projects folder, or throws a application error if none is selected.
    /// </summary>
    IFolder SelectFolder(IProject project);

    bool CheckForErrors();

    void ToggleThemeModule(IModule module);
    void ClearAppStoreInfo(IModule module);

    /// <summary>
    /// Asks the user for a document name
    /// </summary>
    /// <param name="formTitle">The title of the dialog</param>
    /// <param name="initialName">Initial text of the name textbox</param>
    /// <param name="usePasswordChar">Use dots instead of letters in the name nextbox (e.g. for password fields)</param>
    /// <returns>The name the user entered</returns>
    Result<string> EditName(LocalizableString formTitle, string initialName, bool usePasswordChar = false, System.Func<string, bool> checkNameFunc = null, System.Func<string, Result> validateNameFunc = null);
}
