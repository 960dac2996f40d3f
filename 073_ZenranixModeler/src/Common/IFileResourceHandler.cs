using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// The file resource handlers interface.
    /// </summary>
    [RegisterAll]
    public interface IFileResourceHandler
    {
        /// <summary>
        /// Tells whether the handler can handle the given unit.
        /// </summary>
        bool CanHandle(IStorageUnit unit);

        /// <summary>
        /// Update the filesystem when a resource has been moved, renamed or deleted.
        /// </summary>
        bool UpdateFileSystemForMove(IStorageUnit unit, ActionMode mode, IModule oldContainer, String oldName, IModule newContainer, String newName);

        /// <summary>
        /// Update the filesystem when a resource has been deleted.
        /// </summary>
        void UpdateFileSystemForDelete(IStorageUnit unit);

        /// <summary>
		/// Update the filesystem when a resource has been restored..
		/// </summary>
		void UpdateFileSystemForRestore(IStorageUnit unit);
    }
}
