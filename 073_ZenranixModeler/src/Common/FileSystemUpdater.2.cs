/*
 * Sends move, delete and restore notifications for a storage unit to every injected file resource
 * handler that reports it can handle that unit. The matching handlers are selected again on each
 * call.
 */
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
        readonly IEnumerable<IFileResourceHandler> handlers;

        public FileSystemUpdater(IEnumerable<IFileResourceHandler> handlers)
        {
            this.handlers = handlers;
        }

        public bool UpdateForMove(IStorageUnit unit, ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName)
        {
            // ToArray makes every handler run before All checks the results, so one false does not
            // skip later handlers. The result is true only if all of them return true, and it is
            // also true when no handler matches.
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
            return handlers.Where(h => h.CanHandle(unit)).ToArray();
        }
    }
}
