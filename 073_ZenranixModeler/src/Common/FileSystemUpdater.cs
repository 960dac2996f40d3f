using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	[Service]
	public class FileSystemUpdater : IFileSystemUpdater
	{
		private readonly IEnumerable<IFileResourceHandler> handlers;

		public FileSystemUpdater(IEnumerable<IFileResourceHandler> handlers)
		{
			this.handlers = handlers;
		}

		/// <summary>
		/// Updates the file system.
		/// </summary>
		/// <param name="unit">The unit.</param>
		/// <param name="mode">The mode.</param>
		/// <param name="oldContainer">The old container.</param>
		/// <param name="oldName">The old name.</param>
		/// <param name="newContainer">The new container.</param>
		/// <param name="newName">The new name.</param>
		/// <returns>True if updating the file system succeeded, false otherwise.</returns>
		public bool UpdateForMove(IStorageUnit unit, ActionMode mode, IModule? oldContainer, string? oldName, IModule? newContainer, string? newName)
		{
			// ToArray makes every handler run even after one returns false. The result is false if
			// any failed, and true when no handler can handle the unit.
			return GetHandlers(unit).Select(h => h.UpdateFileSystemForMove(unit, mode, oldContainer, oldName, newContainer, newName)).ToArray().All(x => x);
		}

		public void UpdateForDelete(IStorageUnit unit)
		{
			GetHandlers(unit).ForEach(h => h.UpdateFileSystemForDelete(unit));
		}

		public void UpdateForRestore(IStorageUnit unit)
		{
			GetHandlers(unit).ForEach(h => h.UpdateFileSystemForRestore(unit));
		}

		private IFileResourceHandler[] GetHandlers(IStorageUnit unit)
		{
			// Filtered by CanHandle on each call; handlers run in their injected order.
			return handlers.Where(h => h.CanHandle(unit)).ToArray();
		}
	}
}
