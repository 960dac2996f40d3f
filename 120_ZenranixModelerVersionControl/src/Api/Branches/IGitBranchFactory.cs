/*
 * Builds local, working, tracking and remote branch objects, each marked as main branch or not.
 * Creating a branch from a name returns a Result that can carry a version control error, while
 * creating one from an existing ref returns the branch directly.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Api.Branches
{
    public interface IGitBranchFactory
    {
        ILocalGitBranch MainBranch { get; }

        Result<ILocalGitBranch, VersionControlError> CreateBranch(string name, bool isMainBranch);

        Result<IWorkingGitBranch, VersionControlError> CreateWorkingBranch(string name, bool isMainBranch);

        IWorkingGitBranch CreateWorkingBranch(IWorkingBranchRef branchRef, bool isMainBranch);

        Result<ITrackingGitBranch, VersionControlError> CreateTrackingBranch(string name, bool isMainBranch);

        ITrackingGitBranch CreateTrackingBranch(ITrackingBranchRef branchRef, bool isMainBranch);

        Result<IRemoteGitBranch, VersionControlError> CreateRemoteBranch(string name, bool isMainBranch);

        IRemoteGitBranch CreateRemoteBranch(IRemoteBranchRef branchRef, bool isMainBranch);

        /// <summary>
        /// Derives the remote branch from a local branch, with no separate main-branch flag.
        /// </summary>
        IRemoteGitBranch CreateRemoteBranch(ILocalGitBranch localBranch);
    }
}
