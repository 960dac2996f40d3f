/*
 * Shared behaviour for folder-like proxies: listing, adding and removing child folders and
 * documents. Reads go to the wrapped FolderBase and come back as proxies from the ProxyCache. Each
 * write unwraps the extension-side object to its modeler counterpart and runs it through the
 * current proxy transaction, with the opposite operation as its undo.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Extension.Loader.ModelProxies.Transactions;
using Zenranix.Modeler.Extension.Model.Projects;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using FolderBase = Zenranix.Modeler.Projects.FolderBase;
using IFolder = Zenranix.Modeler.Extension.Model.Projects.IFolder;
using IDocument = Zenranix.Modeler.Extension.Model.Projects.IDocument;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies.Projects
{
    internal abstract class FolderBaseProxy : IProxy
    {
        private readonly FolderBase original;
        protected readonly ProxyCache proxyCache;

        protected FolderBaseProxy(FolderBase original, ProxyCache proxyCache)
        {
            this.original = original;
            this.proxyCache = proxyCache;
        }

        IStorageObject IProxy.Original => original;

        public Model.IAbstractUnit Container => original.StorageContainer.ProxyAs<Model.IAbstractUnit>(proxyCache);

        public IEnumerable<IFolder> GetFolders()
        {
            // The wrapped object is cast to the modeler folder interface to reach its child
            // folders. The result is lazy, so proxies are created only as the caller enumerates.
            return ((Zenranix.Modeler.Projects.IFolder)original).Folders.Select(doc => doc.ProxyAs<IFolder>(proxyCache));
        }

        public void RemoveFolder(IFolder folder)
        {
            var realFolder = folder.Unwrap<IConcreteFolder>();
            // The transaction is given the moved folder, not this container, so that folder
            // decides between document undo and save-on-commit handling.
            proxyCache.GetRunningTransaction().RunAction(realFolder, () =>
            {
                original.RemoveFolder(realFolder);
            }, () =>
            {
                original.AddFolder(realFolder);
            });
        }

        public void AddFolder(IFolder folder)
        {
            var realFolder = folder.Unwrap<IConcreteFolder>();
            proxyCache.GetRunningTransaction().RunAction(realFolder,
                () => { original.AddFolder(realFolder); },
                () => { original.RemoveFolder(realFolder); });
        }

        public IEnumerable<IDocument> GetDocuments()
        {
            // Documents that have no proxy for the extension document interface are dropped rather
            // than returned as null.
            return original.GetDocuments(false, true)
                .Select(doc => doc.ProxyAsBase<IDocument>(proxyCache))
                .Where(p => p.HasValue)
                .Select(p => p.Value);
        }

        public void AddDocument(IDocument document)
        {
            var realDocument = document.Unwrap<INamedDocument>();
            // Add is undone by remove, and remove is undone by add, so a rollback puts the
            // document back where it was.
            proxyCache.GetRunningTransaction().RunAction(realDocument,
                () => { original.AddDocument(realDocument, false, false, true); },
                () => { original.RemoveDocument(realDocument); });
        }

        public void RemoveDocument(IDocument document)
        {
            var realDocument = document.Unwrap<INamedDocument>();
            proxyCache.GetRunningTransaction().RunAction(realDocument,
                () => { original.RemoveDocument(realDocument); },
                () => { original.AddDocument(realDocument, false, false, true); });
        }
    }
}
