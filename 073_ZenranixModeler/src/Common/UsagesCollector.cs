/*
 * Gathers usages from every IHasUsages object under a storage object, and caches the result only
 * when that object is the open project. The constructor subscribes to the structure-changed,
 * closed and document-contents-changed events of the project manager. Each of these events drops
 * the cache, so the next project-wide Collect walks the whole tree again.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    [Service]
    class UsagesCollector : IUsagesCollector
    {
        private readonly IProjectManager projectManager;
        /// <summary>
        /// Cached usages for the whole project; null means they are not computed yet or one of the
        /// subscribed events has cleared them.
        /// </summary>
        private Usages projectUsages;

        public UsagesCollector(IProjectManager projectManager)
        {
            this.projectManager = projectManager;

            projectManager.ProjectStructureChanged += ClearCache;
            projectManager.ProjectClosed += (_, __) => ClearCache();
            projectManager.ProjectDocumentContentsChanged += _ => ClearCache();
        }

        public Usages Collect(IStorageObject storageObject)
        {
            // A reference comparison with the current project decides caching: any other object,
            // such as a single document, is walked afresh on every call.
            var result = storageObject == projectManager.Project
                ? CollectProjectUsages(storageObject)
                : CollectUsages(storageObject);

            return result;
        }

        private Usages CollectProjectUsages(IStorageObject storageObject)
        {
            if (projectUsages is not null)
            {
                return projectUsages;
            }

            projectUsages = new Usages();
            Collect(storageObject, projectUsages);

            return projectUsages;
        }

        private static Usages CollectUsages(IStorageObject storageObject)
        {
            var usages = new Usages();
            Collect(storageObject, usages);

            return usages;
        }

        private static void Collect(IStorageObject storageObject, Usages usages)
        {
            storageObject.ForEachStorageObjectDo<IHasUsages>(usageProvider =>
            {
                usageProvider.CollectUsages(new UsagesInfo(usages).Add);
                return true;
            }, true);
        }

        private void ClearCache()
        {
            projectUsages = null;
        }
    }
}
