/*
 * Keeps files on disk in step with folder changes. It claims only Folder units and needs no work
 * on move or restore. On delete it passes every document under the folder to the file system
 * updater, including nested and excluded ones.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;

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

		public bool UpdateFileSystemForMove(IStorageUnit unit, ActionMode mode, IModule oldContainer, string oldName,
			IModule newContainer, string newName)
		{
			// Nothing to do here for "normal" folders.
			// When updating nested folders, the documents inside will be updated by the nested document handlers.
			return true;
		}

		public void UpdateFileSystemForDelete(IStorageUnit unit)
		{
			// Any unit other than a Folder throws, so callers should check CanHandle first.
			if (!(unit is Folder folder))
			{
				throw new InvalidOperationException();
			}

			foreach (var doc in folder.GetDocuments(true, true))
			{
				this.fileSystemUpdater.UpdateForDelete(doc);
			}
		}

		public void UpdateFileSystemForRestore(IStorageUnit unit)
		{
		}
	}
}
