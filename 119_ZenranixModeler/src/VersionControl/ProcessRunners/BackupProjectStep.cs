/*
 * Registers a merge step that asks the update worker to back up the project at
 * state.Project.FilePath. Both mergers add it after the version checks and before any merge or
 * conversion step.
 */
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Properties;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
    internal class BackupProjectStep : MergeProcessStep
    {
        public void Add(IProcess process, RevCheckConflictState state, IUpdateWorker updateWorker)
        {
            AddProcessStep(
                process,
                Resources.AddBackupProjectStepTitle,
                Resources.AddBackupProjectStepDescription,
                false,
                info => updateWorker.BackupProject(state.Project.FilePath));
        }
    }
}
