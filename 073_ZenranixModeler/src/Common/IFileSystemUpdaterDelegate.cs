using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Deprecated
	/// </summary>
	/// <remarks>
	/// Implement the interface Zenranix.Modeler.Common.IFileSystemUpdaterDomainServices instead.
	/// </remarks>
	public interface IFileSystemUpdaterDelegate
	{
		/// <summary>
		/// Called when an object moves from oldContainer/oldName to newContainer/newName.
		/// </summary>
		bool ForMove(ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName);
		
		/// <summary>
		/// Called when the object is deleted. It is paired with ForRestore for undoing that
		/// deletion.
		/// </summary>
		void ForDelete();

		/// <summary>
		/// This action is executed after restoring an object. If you have references from your object you
		/// can restore them in this action. 
		/// Warning! Make sure you save an object before you restore it if it is currently
		/// unregistered from the storage system (i.e. outside a module). After restore an object is
		/// automaticly registered in the storage system. It does however not save its contents. If you
		/// restore an unsaved object it will cause an Unknown error: -1, or worse: a fatal crash!
		/// If the object you are about to restore still exists in the storage system, you can simply
		/// restore it without saving since there has been a save action already. This is the case when
		/// deleting/restoring objects within the same module.
		/// </summary>
		/// <remarks>
		/// Obsolete: if your delegate depends on other objects that might not be persisted in the project yet, use RestoreDataById instead
		/// </remarks>
		void ForRestore();
	}
}
