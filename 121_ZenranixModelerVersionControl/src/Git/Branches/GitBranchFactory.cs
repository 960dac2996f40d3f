/*
 * Turns branch names into branch objects, returning a VersionControlError result when a name does
 * not parse. The string overloads parse the name into a ref and pass it to the ref overloads,
 * which construct the branch. Working and tracking branches also receive this factory.
 * CreateBranch tries the working form before the tracking form, so a name that both parsers accept
 * becomes a working branch.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git.Branches
{
    /// <summary>
    /// Makes the branch objects of the Git API from reference names: "name" and "refs/heads/name"
    /// are working (and remote) branches, "origin/name" and "refs/remotes/origin/name" tracking
    /// branches of the default remote.
    /// </summary>
    [Service]
    internal class GitBranchFactory : IGitBranchFactory
    {
        public GitBranchFactory()
        {
            // Built once in the constructor, so every reader of MainBranch shares one instance,
            // which is always flagged as main.
            MainBranch = CreateWorkingBranch(WorkingBranchRef.From(GitConstants.DEFAULT_BRANCH_NAME), true);
        }

        public ILocalGitBranch MainBranch { get; }

        public Result<ILocalGitBranch, VersionControlError> CreateBranch(string name, bool isMainBranch)
        {
            if (WorkingBranchRef.TryParse(name, out var workingBranchRef))
            {
                return NewResult.Ok<ILocalGitBranch>(CreateWorkingBranch(workingBranchRef, isMainBranch));
            }

            if (TrackingBranchRef.TryParse(name, out var trackingBranchRef))
            {
                return NewResult.Ok<ILocalGitBranch>(CreateTrackingBranch(trackingBranchRef, isMainBranch));
            }

            return NewResult.Error(InvalidName(name));
        }

        public Result<IWorkingGitBranch, VersionControlError> CreateWorkingBranch(string name, bool isMainBranch)
        {
            return WorkingBranchRef.TryParse(name, out var branchRef)
                ? NewResult.Ok(CreateWorkingBranch(branchRef, isMainBranch))
                : NewResult.Error(InvalidName(name));
        }

        public IWorkingGitBranch CreateWorkingBranch(IWorkingBranchRef branchRef, bool isMainBranch)
        {
            // Every working branch is tied to the default remote; this factory gives no way to
            // choose another remote.
            return new WorkingGitBranch(branchRef, isMainBranch, GitConstants.DEFAULT_REMOTE_NAME, this);
        }

        public Result<ITrackingGitBranch, VersionControlError> CreateTrackingBranch(string name, bool isMainBranch)
        {
            return TrackingBranchRef.TryParse(name, out var branchRef)
                ? NewResult.Ok(CreateTrackingBranch(branchRef, isMainBranch))
                : NewResult.Error(InvalidName(name));
        }

        public ITrackingGitBranch CreateTrackingBranch(ITrackingBranchRef branchRef, bool isMainBranch)
        {
            return new TrackingGitBranch(branchRef, isMainBranch, this);
        }

        /// <summary>
        /// Remote branch names are parsed with the working-branch rules, and the resulting
        /// WorkingBranchRef is passed on as the remote ref.
        /// </summary>
        public Result<IRemoteGitBranch, VersionControlError> CreateRemoteBranch(string name, bool isMainBranch)
        {
            return WorkingBranchRef.TryParse(name, out var branchRef)
                ? NewResult.Ok(CreateRemoteBranch(branchRef, isMainBranch))
                : NewResult.Error(InvalidName(name));
        }

        public IRemoteGitBranch CreateRemoteBranch(IRemoteBranchRef branchRef, bool isMainBranch)
        {
            return new RemoteGitBranch(branchRef, isMainBranch);
        }

        public IRemoteGitBranch CreateRemoteBranch(ILocalGitBranch localBranch)
        {
            // The remote branch keeps the local branch's name and main flag.
            return CreateRemoteBranch(WorkingBranchRef.From(localBranch.Name), localBranch.IsMainBranch);
        }

        /// <summary>
        /// Every string overload uses this; the message quotes the input as it was given.
        /// </summary>
        private static VersionControlError InvalidName(string name) => new VersionControlError($"'{name}' is not a valid branch name.");
    }
}
