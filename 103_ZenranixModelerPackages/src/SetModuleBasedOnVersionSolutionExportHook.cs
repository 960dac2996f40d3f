/*
 * An export hook that opens the project database at the given temporary path and, for each source
 * module not taken from the app store, records the module's current version as BasedOnVersion.
 * Each module's settings are saved on their own.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using System.Linq;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class SetModuleBasedOnVersionSolutionExportHook : IExportPackageHook
    {
        private readonly IDatabaseManager databaseManager;

        public SetModuleBasedOnVersionSolutionExportHook(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public void Execute(string mprTempPath, IProgressInfo info)
        {
            databaseManager.Do(mprTempPath, db =>
            {
                // The Where keeps only modules whose FromAppStore is false, applied on top of the
                // NotFromAppStore filter given to GetModules.
                var modules = db.Load<Project>(info, true).GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.NotFromAppStore).Where(m => m.FromAppStore == false);
                foreach (var module in modules)
                {
                    var settings = module.ModuleSettings;
                    settings.BasedOnVersion = settings.Version;
                    db.Save(settings);
                }
            });
        }
    }
}
