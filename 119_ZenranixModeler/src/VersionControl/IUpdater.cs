/*
 * Adds update steps to a progress process: backing up, loading MPR info, converting a file,
 * merging the project file and refreshing the project. Each of these steps takes a
 * RevCheckConflictState. It also runs an update, or a silent update with progress.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl
{
    public interface IUpdater
    {
        void AddBackupProjectStep(IProcess process, RevCheckConflictState state);
        void AddLoadMprInfoStep(IProcess process, RevCheckConflictState state);

        void AddConvertFileStep(IProcess process, RevCheckConflictState state, Func<RevCheckConflictState, string> getConflictedFilePath, string fileDescription);

        void AddMergeProjectFileStep(IProcess process, RevCheckConflictState state);
        void AddRefreshProjectStep(IProcess process, RevCheckConflictState state);
        /// <summary>
        /// Errors come back in a VersionControlErrorContainer, not as the single
        /// VersionControlError that IUpdateWorker.Update returns.
        /// </summary>
        Result<Nothing, VersionControlErrorContainer> Update(RevUpdateState state);
        /// <summary>
        /// A silent update reports its outcome only as a bool.
        /// </summary>
        bool SilentUpdate(IProject project, IProgressInfo info);
    }
}
