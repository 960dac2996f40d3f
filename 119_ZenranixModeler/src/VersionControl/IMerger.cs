/*
 * Abstracts merge work. The Add methods put steps into a caller's process, and those steps share
 * one RevCheckConflictState. Update and Abort return a result that can carry version-control
 * errors, while SilentUpdate reports its outcome only as a bool.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl
{
    public interface IMerger
    {
        void AddBackupProjectStep(IProcess process, RevCheckConflictState state);

        void AddLoadMprInfoStep(IProcess process, RevCheckConflictState state);

        /// <summary>
        /// The file path is supplied as a function of the shared state rather than as a fixed
        /// string.
        /// </summary>
        void AddConvertFileStep(IProcess process, RevCheckConflictState state, Func<RevCheckConflictState, string> getConflictedFilePath, string fileDescription);

        void AddMergeProjectFileStep(IProcess process, RevCheckConflictState state);

        void AddRefreshProjectStep(IProcess process, RevCheckConflictState state);

        Result<Nothing, VersionControlErrorContainer> Update(RevUpdateState state);

        bool SilentUpdate(IProject project, IProgressInfo info);

        Result<Nothing, VersionControlErrorContainer> Abort();
    }
}
