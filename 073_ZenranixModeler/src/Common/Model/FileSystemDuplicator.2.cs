using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.Model
{
    /// <summary>
    /// Passes file-system work for a duplicated storage unit to a handler that accepts the original
    /// unit. When no handler accepts it, the duplicate gets no file-system update.
    /// </summary>
    [Service]
    internal class FileSystemDuplicator : IFileContentDuplicator
    {
        private readonly IEnumerable<IFileHandlerForContentDuplicator> fileResourceHandlers;

        public FileSystemDuplicator(IEnumerable<IFileHandlerForContentDuplicator> fileResourceHandlers)
        {
            this.fileResourceHandlers = fileResourceHandlers;
        }

        public void UpdateFileSystemForDuplicate(IStorageUnit original, IStorageUnit duplicate)
        {
            // The first accepting handler in enumeration order wins, so when several could handle
            // a unit, their order decides which one runs.
            var fileResourceHandler = fileResourceHandlers.FirstOrDefault(h => h.CanHandle(original));
            fileResourceHandler?.UpdateFileSystemForDuplicate(original, duplicate);
        }
    }
}
