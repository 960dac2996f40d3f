/*
 * Declares the steps of updating a local project from version control. These are checking whether
 * an update can run, checking a revision and checking for file conflicts, backing up the project,
 * running the update, converting a file and merging the project file. Most of these steps return a
 * Result that carries a VersionControlError on failure, while the backup, conversion and merge
 * steps return nothing.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.Environment;
using Zenranix.Modeler.Core.Util;
using Zenranix.Modeler.Exceptions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Application;
using Zenranix.Modeler.Utility.IO;
using Zenranix.Modeler.Utility.MultiThreading;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Commits;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Resources;
using Zenranix.Modeler.VersionControl.Utility;

namespace Zenranix.Modeler.VersionControl;

public interface IUpdateWorker
{
    Result<Nothing, VersionControlError> CheckVersion(
        ICheckConflictState state,
        IRemoteRepository remoteRepository,
        ILocalGitBranch branch,
        Revision revision,
        bool oneRevisionEarlier,
        string revisionDescription);

    void BackupProject(string projectFilePath);

    /// <summary>
    /// reportProgress is marked CanBeNull, so implementations must accept a null callback.
    /// </summary>
    Result<Nothing, VersionControlError> Update(RevUpdateState state, [CanBeNull] Action<long, long> reportProgress);

    /// <summary>
    /// getConflictedFilePath turns the conflict state into the path of the file to convert.
    /// </summary>
    void ConvertFile(RevCheckConflictState state, Func<RevCheckConflictState, string> getConflictedFilePath,
        IProgressInfo info);

    void MergeProjectFile(RevCheckConflictState state);

    Result<UpdatePrerequisitesCheckResult, VersionControlError> CheckCanUpdate(string projectDirectory);

    Result<Nothing, VersionControlError> CheckFileConflicts(ICheckConflictState state);
}
