/*
 * Result of creating a branch, holding the new branch as a tracking Git branch reference.
 */
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
    public class CreateBranchResult
    {
        public CreateBranchResult(ITrackingGitBranch branch)
        {
            Branch = branch;
        }

        public ITrackingGitBranch Branch { get; }
    }
}
