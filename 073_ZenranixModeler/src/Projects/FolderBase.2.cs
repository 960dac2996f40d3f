/*
 * Base for anything that holds folders and documents, keeping both in lists that are also exposed
 * as model properties for storage. Documents are gathered depth-first: this level's documents,
 * then each subfolder's in list order, with excluded ones dropped unless asked for. Adding a child
 * sets its Container first. CreateDocument only builds a document through the registered view and
 * leaves adding it to the caller. Check reports folders that share a name.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Projects
{
    public abstract class FolderBase : StorageUnit, IFolder
    {
        /// <summary>
        /// Holds only concrete Folder instances; AddFolder and RemoveFolder cast to Folder, so
        /// other IConcreteFolder types throw InvalidCastException.
        /// </summary>
        private readonly IList<Folder> folders;
        private readonly IList<NamedDocument> documents;

        protected FolderBase(IStorageUnit container)
            : base(container)
        {
            folders = new List<Folder>();
            documents = new List<NamedDocument>();
        }

        /// <summary>
        /// Private getters return the live lists, reached through their ModelProperty attributes.
        /// </summary>
        [ModelProperty("Folders", RetentionType.Default, SdkName = "folders", IsPublic = true)]
        private IList<Folder> FoldersStorage { get { return folders; } }

        [ModelProperty("Documents", RetentionType.Default, SdkName = "documents", IsPublic = true)]
        private IList<NamedDocument> DocumentsStorage { get { return documents; } }

        public abstract string Name { get; set; }

        public abstract IProject GetProject();

        /// <summary>
        /// Lazy, so nothing is read until enumeration. Example: document a1 here and b1 in
        /// subfolder B yield a1, then b1.
        /// </summary>
        public IEnumerable<INamedDocument> GetDocuments(bool recursive = true, bool includeExcluded = false)
        {
            foreach (var d in documents)
            {
                if (includeExcluded || !d.Excluded)
                {
                    yield return d;
                }
            }

            if (recursive)
            {
                foreach (var f in folders)
                {
                    // includeExcluded is passed down, so the same filter applies at every depth.
                    foreach (var d in f.GetDocuments(true, includeExcluded))
                    {
                        yield return d;
                    }
                }
            }
        }

        public IList<string> GetFolderNames()
        {
            // Returns a snapshot; later renames or additions aren't reflected in it.
            return folders.Select(f => f.Name).ToList();
        }

        /// <summary>
        /// Returns the live list itself, seen as IEnumerable&lt;IConcreteFolder&gt; through
        /// covariance.
        /// </summary>
        IEnumerable<IConcreteFolder> IFolder.Folders { get { return folders; } }

        public abstract IModule GetModule();

        IModule IFolder.GetModule()
        {
            return GetModule();
        }

        public void AddFolder(IConcreteFolder folder)
        {
            folder.Container = this;
            folders.Add((Folder)folder);
        }

        public void RemoveFolder(IConcreteFolder folder)
        {
            // The removed folder's Container is left unchanged.
            folders.Remove((Folder)folder);
        }

        public void AddDocument(INamedDocument document, bool save, bool raiseStructureChanged = false, bool addedByUser = true)
        {
            // The document is attached before it is saved and before any event fires;
            // DocumentAdded is raised every time, StructureChanged only on request.
            document.Container = this;
            documents.Add((NamedDocument)document);
            if (save)
            {
                ServiceLocator.Resolve<IStorageUI>().SaveUnit(document, GetProject());
            }
            if (raiseStructureChanged)
            {
                GetProject().RaiseStructureChanged();
            }

            GetProject().RaiseDocumentAdded(document, addedByUser);
        }

        public TDocument CreateDocument<TDocument>(string suggestedName = null, System.Func<TDocument, bool> initDocument = null) where TDocument : class, INamedDocument
        {
            // The view registered for TDocument supplies both the default name prefix and the new
            // document.
            var view = PluginBase<DocumentTypeRegistry>.Instance.GetView<TDocument>();
            if (suggestedName == null)
            {
                suggestedName = view.NamePrefix;
            }
            var document = view.CreateDocument(this, suggestedName);
            // A view that makes no document, or an initDocument that returns false, gives null; in
            // no case is the document added here.
            if (!document.HasValue)
            {
                return null;
            }

            var result = (TDocument)document.Value;

            if (initDocument != null)
            {
                if (!initDocument(result))
                {
                    return null;
                }
            }

            return result;
        }

        public void RemoveDocument(INamedDocument document)
        {
            documents.Remove((NamedDocument)document);
        }

        public virtual void Check(IProblems problems)
        {
            // One error per repeated name, located at every folder in that entry.
            foreach (var fg in folders.DuplicatesAsDictionary(t => t.Name))
            {
                problems.AddError(ProblemDescriptions.CE0081__DUPLICATE_FOLDER(fg.Key)).AtLocations(fg.Value.Select(f => new ProjectLocation(f)));
            }
        }
    }
}
