/*
 * Summarises a Git repository's state as a flag set. It starts from Synchronized and ORs in one
 * flag for each condition found: commits ahead of the upstream, commits behind it, and uncommitted
 * changes in the index or working tree.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitCheckRepoStatusAction : IGitCheckRepoStatusAction
    {
        public Result<GitRepositoryStatus, VersionControlError> Execute(Repository repository)
        {
            // AheadBy and BehindBy are null when HEAD has no upstream, and that counts as 0. For
            // example, 2 ahead and null behind adds only OutgoingCommits.
            var outgoingCommits = repository.Head.TrackingDetails.AheadBy ?? 0;
            var incomingCommits = repository.Head.TrackingDetails.BehindBy ?? 0;

            var repoStatus = GitRepositoryStatus.Synchronized;
            if (outgoingCommits > 0)
            {
                repoStatus |= GitRepositoryStatus.OutgoingCommits;
            }

            if (incomingCommits > 0)
            {
                repoStatus |= GitRepositoryStatus.IncomingCommits;
            }

            if (HasUncommittedChanges(repository))
            {
                repoStatus |= GitRepositoryStatus.UncommittedChanges;

            }

            return NewResult.Ok(repoStatus);
        }

        private bool HasUncommittedChanges(Repository repository)
        {
            // Untracked files are excluded, so a new file never added to the index does not count
            // as an uncommitted change.
            var options = new StatusOptions {IncludeUntracked = false};
            var status = repository.RetrieveStatus(options);

            return status.IsDirty;
        }
    }
}
