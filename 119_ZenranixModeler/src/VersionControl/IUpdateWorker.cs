/*
 * Does the work of an update. It checks a branch's version against a revision, backs up the
 * project file, and runs the update with optional progress reporting. It also converts and merges
 * conflicted project files, checks whether an update can proceed, and checks for file conflicts.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl
{
    public interface IUpdateWorker
    {
        Result<Nothing, VersionControlError> CheckVersion(ICheckConflictState state, IRemoteRepository remoteRepository, ILocalGitBranch branch, Revision revision, bool oneRevisionEarlier,
            string revisionDescription);

        void BackupProject(string projectFilePath);
        /// <summary>
        /// The progress callback is marked CanBeNull, so an implementation has to accept a null
        /// callback. When it is given, it receives two long values.
        /// </summary>
        Result<Nothing, VersionControlError> Update(RevUpdateState state, [CanBeNull] Action<long, long> reportProgress);
        /// <summary>
        /// The getConflictedFilePath callback maps the conflict state to a file path, and the file
        /// at that path is converted with progress reporting.
        /// </summary>
        void ConvertFile(RevCheckConflictState state, Func<RevCheckConflictState, string> getConflictedFilePath, IProgressInfo info);
        void MergeProjectFile(RevCheckConflictState state);
        /// <summary>
        /// A successful check gives an UpdatePrerequisitesCheckResult for the project directory,
        /// which is kept separate from a VersionControlError failure.
        /// </summary>
        Result<UpdatePrerequisitesCheckResult, VersionControlError> CheckCanUpdate(string projectDirectory);
        Result<Nothing, VersionControlError> CheckFileConflicts(ICheckConflictState state);
    }
}
