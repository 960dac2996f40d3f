/*
 * Checks whether a Git working copy is ready to commit and whether the branch is behind its
 * remote. It opens the repository, rejects it with an error if HEAD has no upstream, if a change
 * scan fails, if the index holds conflicts or if nothing changed, and only then fetches. The
 * result carries the changes found on disk and a flag for whether the branch is behind its
 * upstream. The repository is disposed on every path, including early returns.
 */
using System;
using System.Linq;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Core.VersionControl.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Properties;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    class GitCheckWorkingCopyOperation : ICheckWorkingCopyOperation
    {
        readonly IGitFetchAction gitFetchAction;
        readonly IGitGetChangesOnDiskAction gitGetChangesOnDiskAction;

        public GitCheckWorkingCopyOperation(IGitFetchAction gitFetchAction, IGitGetChangesOnDiskAction gitGetChangesOnDiskAction)
        {
            this.gitFetchAction = gitFetchAction;
            this.gitGetChangesOnDiskAction = gitGetChangesOnDiskAction;
        }

        public Result<WorkingCopyCheckResult, VersionControlError> Execute(string projectDirectory)
        {
            using (var repository = new LibGit2Sharp.Repository(projectDirectory))
            {
                // A missing upstream ends the check at once; the message also mentions a possible
                // rebase state.
                if (!repository.Head.IsTracking)
                {
                    return NewResult.Error<VersionControlError>(new NoRemoteTrackingBranchError(Resources.NoRemoteTrackingBranchError + Environment.NewLine + Resources.PossibleRebaseStateMessage));
                }
                
                // Scan errors from the change action are passed through unchanged rather than
                // wrapped.
                var getChanges = gitGetChangesOnDiskAction.Execute(repository, projectDirectory);
                if (getChanges.IsError(out var error))
                {
                    return NewResult.Error<VersionControlError>(error);
                }

                var changesOnDisk = getChanges.OkValue;

                // The conflict check runs before the empty-changes check, so a conflicted
                // repository reports a conflict even when no other change exists.
                if (repository.Index.Conflicts.Any())
                {
                    return NewResult.Error<VersionControlError>(new ConflictedError(Modeler.Properties.Resources.FileConflictMessage));
                }

                if (!changesOnDisk.Any())
                {
                    return NewResult.Error<VersionControlError>(new NothingToCommitError(Modeler.Properties.Resources.CommitNoChangesToCommitMessage));
                }

                // The fetch runs last, so no network call is made unless the local checks pass;
                // its error keeps only the message.
                if (gitFetchAction.Execute(repository).IsError(out var fetchError))
                {
                    return NewResult.Error<VersionControlError>(new VersionControlError(fetchError.ErrorMessage));
                }

                // This is read after the fetch, so the count compares HEAD with the freshly
                // fetched remote ref; for example, three new remote commits give BehindBy 3 and
                // behind true.
                var behind = repository.Head.TrackingDetails.BehindBy > 0;

                return NewResult.Ok(new WorkingCopyCheckResult(changesOnDisk, behind, true));
            }
        }

        public (Type signatureType, Modeler.Core.VersionControl.VersionControlSystem vcsType) Signature => (typeof(ICheckWorkingCopyOperation), Modeler.Core.VersionControl.VersionControlSystem.GIT);
    }
}
