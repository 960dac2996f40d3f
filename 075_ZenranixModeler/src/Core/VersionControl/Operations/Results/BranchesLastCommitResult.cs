/*
 * Immutable pairing of a local branch with its last commit, holding both references exactly as
 * given.
 */
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
    public class BranchesLastCommitResult
    {
        public BranchesLastCommitResult(ICommitInfo commit, ILocalGitBranch branch)
        {
            Commit = commit;
            Branch = branch;
        }

        public ICommitInfo Commit { get; }
        public ILocalGitBranch Branch { get; }
    }
}
