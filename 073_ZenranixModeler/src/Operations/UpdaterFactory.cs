/*
 * Creates Updater instances bound to one project, passing each the factory's injected database,
 * project and merging managers.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.Operations
{
    [Service]
    public class UpdaterFactory : IUpdaterFactory
    {
        private readonly IDatabaseManager databaseManager;

        private readonly Core.IProjectManager projectManager;

        private readonly IMergingDocumentsManager mergingDocumentsManager;

        public UpdaterFactory(
            IDatabaseManager databaseManager, Core.IProjectManager projectManager, IMergingDocumentsManager mergingDocumentsManager)
        {
            this.databaseManager = databaseManager;
            this.projectManager = projectManager;
            this.mergingDocumentsManager = mergingDocumentsManager;
        }

        /// <summary>
        /// Each call builds a new Updater for the given project; none is cached or shared between
        /// calls.
        /// </summary>
        public IUpdater Create(Core.IProject project)
        {
            return new Updater(project, databaseManager, projectManager, mergingDocumentsManager);
        }
    }
}
