/*
 * Pairs a merge status with a commit SHA, both fixed at construction.
 */
namespace Zenranix.Modeler.VersionControl.Api.Merge
{
    public class GitMergeResult
    {
        public GitMergeStatus Status { get; }
        public string CommitSha { get; }

        public GitMergeResult(GitMergeStatus status, string commitSha)
        {
            Status = status;
            CommitSha = commitSha;
        }
    }

    public enum GitMergeStatus
    {
        UpToDate,
        FastForward,
        NonFastForward,
        Conflicts,

        // the names the command-line reader and the LibGit2Sharp mapping use
        AlreadyUpToDate = UpToDate,
        NoOp = UpToDate,
        /// <summary>
        /// Success shares value 2 with NonFastForward, so the two compare equal.
        /// </summary>
        Success = NonFastForward,
        Conflict = Conflicts
    }
}
