using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Projects;

using Storage;
using Utility;

public interface IFolder : IStorageUnit, IHasContext, INamedObject
{
    new string Name { get; set; }

    /// <summary>
    /// Only concrete folders are returned, so every child can be copied, deleted and renamed.
    /// </summary>
    IEnumerable<IConcreteFolder> Folders { get; }

    /// <summary>
    /// Get all documents of the folder, optionally including all sub folders.
    /// Does not include the contents of any excluded document.
    /// </summary>
    IEnumerable<INamedDocument> GetDocuments(bool recursive = true, bool includeExcluded = false);

    /// <summary>
    /// Traverses the element tree to the root and returns the module
    /// </summary>
    IModule GetModule();

    void AddFolder(IConcreteFolder folder);
    void AddFolderInTransaction(IConcreteFolder folder);
    void RemoveFolder(IConcreteFolder folder);
    void RemoveFolderInTransaction(IConcreteFolder folder);

    IList<string> GetFolderNames();

    /// <summary>
    /// The result is an Option, so callers must handle the case where no document comes back.
    /// </summary>
    Option<TDocument> CreateDocument<TDocument>(string suggestedName = null, System.Func<TDocument, bool> initDocument = null) where TDocument : class, INamedDocument;

    /// <summary>
    /// By default this raises save events and the added notification, counts the document as added
    /// by the user, and does not raise structure-changed. Without save the document is only added
    /// (callers such as the copy-paster save it themselves afterwards).
    /// </summary>
    void AddDocument(INamedDocument document, bool save = false, bool raiseStructureChanged = false, bool raiseSaveEvents = true, bool raiseDocumentAdded = true, bool addedByUser = true, IProgressInfo info = null, Option<DocumentCreatedAnalyticsEvent.Source> source = default);
    void AddDocumentInTransaction(INamedDocument document);

    void RemoveDocument(INamedDocument document);
    void RemoveDocumentInTransaction(INamedDocument document);

    void Check(IProblems problems);
}

public interface IConcreteFolder : IFolder, ICopyable, IDeletable
{
    /// <summary>
    /// Exposed for internal usages only. Do not call directly. Force a rename. When confirm is true, show a save dialog.
    /// </summary>
    bool ObsoleteRename(ActionMode mode, string newName, bool confirm = true);

    bool Rename(IRenamer renamer, IStorageUI storageUI, ActionMode mode, string newName, bool confirm = true);

    /// <summary>
    /// The new keyword narrows Container to IFolder here; the base member stays reachable through
    /// the base interface.
    /// </summary>
    new IFolder Container { get; set; }
}
