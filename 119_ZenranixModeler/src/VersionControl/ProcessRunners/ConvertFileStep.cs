/*
 * Adds a merge step that converts the conflict file picked by the caller's path selector through
 * the update worker. The file description fills both format strings, and the step info is passed
 * on to the worker.
 */
using System;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Properties;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
    internal class ConvertFileStep : MergeProcessStep
    {
        public void Add(IProcess process, RevCheckConflictState state, IUpdateWorker updateWorker, Func<RevCheckConflictState, string> getConflictedFilePath, string fileDescription)
        {
            AddProcessStep(
                process,
                string.Format(Resources.ConvertFileStepTitle, fileDescription),
                string.Format(Resources.ConvertFileStepDescription, fileDescription),
                true,
                info => updateWorker.ConvertFile(state, getConflictedFilePath, info));
        }
    }
}
