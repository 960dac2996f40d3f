/*
 * Handles the file-system side of storage operations for Folder units only. Move and restore need
 * no work and report success. Delete passes every document under the folder, nested and excluded
 * ones included, to IFileSystemUpdater one by one.
 */
using System;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
    [Service]
    public class FolderFileResourceHandler : IFileResourceHandler
    {
        private readonly IFileSystemUpdater fileSystemUpdater;

        public FolderFileResourceHandler(IFileSystemUpdater fileSystemUpdater)
        {
            this.fileSystemUpdater = fileSystemUpdater;
        }

        public bool CanHandle(IStorageUnit unit)
        {
            return unit is Folder;
        }

        public bool UpdateFileSystemForMove(IStorageUnit unit, ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName)
        {
            // Nothing to do, just return ok
            return true;
        }

        public void UpdateFileSystemForDelete(IStorageUnit unit)
        {
            var folder = unit as Folder;
            // Any unit that isn't a Folder throws InvalidOperationException; CanHandle is the
            // matching test.
            if (!(unit is Folder))
            {
                throw new InvalidOperationException();
            }

            // Delete all documents from folder and its children
            foreach (var document in folder.GetDocuments(recursive: true, includeExcluded: true))
            {
                // Documents are handed over singly, in the depth-first order of GetDocuments.
                fileSystemUpdater.UpdateForDelete(document);
            }
        }

        public void UpdateFileSystemForRestore(IStorageUnit unit)
        {
            // Nothing to do
        }
    }
}
