/*
 * Local branch type for remote-tracking references; it passes its reference, main flag and factory
 * on to LocalGitBranch and adds nothing else.
 */
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Git.Branches
{
    public class TrackingGitBranch : LocalGitBranch, ITrackingGitBranch
    {
        public TrackingGitBranch(ITrackingBranchRef branchRef, bool isMainBranch, IGitBranchFactory branchFactory) : base(branchRef, isMainBranch, branchFactory)
        {
        }
    }
}
