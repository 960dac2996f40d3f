/*
 * An export hook that opens the project database at the given temporary path and turns the
 * distribution settings into a non-distributable copy. The current version is recorded as
 * BasedOnVersion, then the version is cleared, and the settings are saved.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class SetBasedOnVersionSolutionPackageHook : IExportPackageHook
    {
        private readonly IDatabaseManager databaseManager;

        public SetBasedOnVersionSolutionPackageHook(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public void Execute(string mprTempPath, IProgressInfo info)
        {
            databaseManager.Do(mprTempPath, db =>
            {
                var project = db.Load<Project>(info, true);
                // This must run before Version is cleared two lines below, or BasedOnVersion would
                // receive the empty string.
                project.Settings.DistributionSettings.BasedOnVersion = project.Settings.DistributionSettings.Version;
                project.Settings.DistributionSettings.IsDistributable = false;
                project.Settings.DistributionSettings.Version = string.Empty;
                db.Save(project.Settings);
            });
        }
    }
}
