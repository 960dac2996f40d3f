/*
 * Keeps the files of a consumed app service's connector module in step when the service is moved,
 * deleted or restored, passing the module to IFileSystemUpdater. When no module with the relevant
 * name exists, nothing is updated.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class ConsumedAppServiceFileResourceHandler : IFileResourceHandler
    {
        private readonly IFileSystemUpdater fileSystemUpdater;

        public ConsumedAppServiceFileResourceHandler(IFileSystemUpdater fileSystemUpdater)
        {
            this.fileSystemUpdater = fileSystemUpdater;
        }

        /// <summary>
        /// Only ConsumedAppService units are accepted; the other methods throw
        /// InvalidOperationException for anything else.
        /// </summary>
        public bool CanHandle(IStorageUnit unit)
        {
            return unit is ConsumedAppService;
        }

        public bool UpdateFileSystemForMove(IStorageUnit unit, ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName)
        {
            var appService = unit as ConsumedAppService;
            if (!(unit is ConsumedAppService))
            {
                throw new InvalidOperationException();
            }

            // The module is looked up by the new name. Without a matching module the move counts
            // as handled, and true is returned.
            var implementationModule = appService.GetImplementationModule(appService.GetProject(), newName);
            if (implementationModule != null
                && !fileSystemUpdater.UpdateForMove(implementationModule, mode, oldContainer, oldName, newContainer, newName))
            {
                return false;
            }

            return true;
        }

        public void UpdateFileSystemForDelete(IStorageUnit unit)
        {
            var appService = unit as ConsumedAppService;
            if (appService == null)
            {
                throw new InvalidOperationException();
            }
            // Delete and restore look the module up by the service's current name.
            var implementationModule = appService.GetImplementationModule(appService.GetProject(), appService.Name);
            if (implementationModule != null)
            {
                fileSystemUpdater.UpdateForDelete(implementationModule);
            }
        }

        public void UpdateFileSystemForRestore(IStorageUnit unit)
        {
            var appService = unit as ConsumedAppService;
            if (appService == null)
            {
                throw new InvalidOperationException();
            }
            var implementationModule = appService.GetImplementationModule(appService.GetProject(), appService.Name);
            if (implementationModule != null)
            {
                fileSystemUpdater.UpdateForRestore(implementationModule);
            }
        }
    }
}
