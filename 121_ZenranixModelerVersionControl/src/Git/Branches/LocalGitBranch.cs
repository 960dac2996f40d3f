/*
 * Adds the branch factory to a git branch, so that a local branch can ask for its remote
 * counterpart. ToString shows the type and caption for the main branch and only the name for other
 * branches.
 */
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Git.Branches
{
    public abstract class LocalGitBranch : GitBranch, ILocalGitBranch
    {
        protected readonly IGitBranchFactory branchFactory;

        protected LocalGitBranch(IBranchRef branchRef, bool isMainBranch, IGitBranchFactory branchFactory) : base(branchRef, isMainBranch)
        {
            this.branchFactory = branchFactory;
        }

        public override string ToString()
        {
            return IsMainBranch ? $"{GetType()} - {Caption}" : Name;
        }

        public IRemoteGitBranch GetCorrespondingRemoteBranch()
        {
            // The factory is asked again on every call.
            return branchFactory.CreateRemoteBranch(this);
        }
    }
}
