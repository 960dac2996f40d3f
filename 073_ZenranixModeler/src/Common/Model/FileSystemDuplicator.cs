/*
 * Passes a duplication file-system update to one of the injected handlers, so that files belonging
 * to an original storage unit get handled for its duplicate.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

#pragma warning disable IDE0130 // Namespace does not match folder structure
namespace Zenranix.Modeler.Common.Model {
    [Service]
    internal class FileSystemDuplicator : IFileContentDuplicator {
        #pragma warning restore IDE0130 // Namespace does not match folder structure
        #region IFileContentDuplicator Members

        private readonly IEnumerable<IFileHandlerForContentDuplicator> fileResourceHandlers;

        public FileSystemDuplicator(IEnumerable<IFileHandlerForContentDuplicator> fileResourceHandlers) {
            this.fileResourceHandlers = fileResourceHandlers;
        }

        /// <summary>
        /// Only the first handler in injection order whose CanHandle accepts the original is used;
        /// if no handler accepts it, the call does nothing.
        /// </summary>
        public void UpdateFileSystemForDuplicate(IStorageUnit original, IStorageUnit duplicate)
            => fileResourceHandlers.FirstOrDefault(h => h.CanHandle(original))
                ?.UpdateFileSystemForDuplicate(original, duplicate);

        #endregion
    }
}
