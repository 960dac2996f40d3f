/*
 * Updates the file system after a storage unit is moved or renamed, deleted, or restored.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Core;
#nullable enable

namespace Zenranix.Modeler.Common
{
	public interface IFileSystemUpdater
	{
		/// <summary>
		/// Only the move update returns a result to its caller; delete and restore return nothing.
		/// </summary>
		bool UpdateForMove(IStorageUnit unit, ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName);
		void UpdateForDelete(IStorageUnit unit);
		void UpdateForRestore(IStorageUnit unit);
	}
}
