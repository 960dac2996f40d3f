/*
 * Translates LibGit2Sharp merge and revert statuses into the application's own Git enums, and the
 * application's fast-forward setting into LibGit2Sharp's, one value to one value. Any value
 * without a mapping throws ArgumentOutOfRangeException.
 */
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Merge;
using LibGit2Sharp;

namespace Zenranix.Modeler.VersionControl.Git.Extensions;

public static class GitExtensions
{
    public static GitMergeStatus ToMergeStatus(this MergeStatus status)
    {
        return status switch
        {
            MergeStatus.Conflicts => GitMergeStatus.Conflict,
            MergeStatus.FastForward => GitMergeStatus.FastForward,
            MergeStatus.NonFastForward => GitMergeStatus.Success,
            MergeStatus.UpToDate => GitMergeStatus.AlreadyUpToDate,
            _ => throw new ArgumentOutOfRangeException(nameof(status), status, null)
        };
    }

    public static FastForwardStrategy AsLibGitStrategy(this GitFastForwardStrategy strategy)
    {
        return strategy switch
        {
            GitFastForwardStrategy.AllowNone => FastForwardStrategy.NoFastForward,
            GitFastForwardStrategy.AllowFastForward => FastForwardStrategy.FastForwardOnly,
            GitFastForwardStrategy.Default => FastForwardStrategy.Default,
            _ => throw new ArgumentOutOfRangeException(nameof(strategy), strategy, null)
        };
    }

    public static GitRevertStatus ToGitRevertStatus(this RevertStatus status)
    {
        return status switch
        {
            RevertStatus.Reverted => GitRevertStatus.Reverted,
            RevertStatus.Conflicts => GitRevertStatus.Conflict,
            RevertStatus.NothingToRevert => GitRevertStatus.NothingToRevert,
            _ => throw new ArgumentOutOfRangeException(nameof(status), status, null)
        };
    }
}
