/*
 * Creates new document forms. The shared services are injected once and passed, together with the
 * project and selected folder of each call, into a fresh form.
 */
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.Main
{
    [Service]
    internal class NewDocumentFormFactory : INewDocumentFormFactory
    {
        private readonly IExplorerOperations explorerOperations;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IOnlineServicesManager onlineServicesManager;
        private readonly IDialogs dialogs;

        public NewDocumentFormFactory(IExplorerOperations explorerOperations, IStatusCacheManager statusCacheManager, IOnlineServicesManager onlineServicesManager, IDialogs dialogs)
        {
            this.explorerOperations = explorerOperations;
            this.statusCacheManager = statusCacheManager;
            this.onlineServicesManager = onlineServicesManager;
            this.dialogs = dialogs;
        }

        /// <summary>
        /// A new form is built on every call; the factory keeps no state besides the injected
        /// services.
        /// </summary>
        public NewDocumentForm Create(Core.IProject project, Projects.IFolder selectedLocation) =>
            new NewDocumentForm(explorerOperations, statusCacheManager, onlineServicesManager, dialogs, project, selectedLocation);
    }
}
