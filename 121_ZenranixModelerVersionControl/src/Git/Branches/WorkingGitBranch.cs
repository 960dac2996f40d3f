/*
 * Local branch that knows its remote. The upstream canonical name is built as refs/heads/ followed
 * by Name, and TrackingBranch asks the factory for "remote/Name" on every access, so remote
 * "origin" and branch "dev" request "origin/dev".
 */
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Git.Branches
{
    public class WorkingGitBranch : LocalGitBranch, IWorkingGitBranch
    {
        public WorkingGitBranch(IWorkingBranchRef branchRef, bool isMainBranch, string remoteName, IGitBranchFactory branchFactory) : base(branchRef, isMainBranch, branchFactory)
        {
            RemoteName = remoteName;
            UpstreamCanonicalName = $"refs/heads/{Name}";
        }

        public string RemoteName { get; }
        public string UpstreamCanonicalName { get; }

        public ITrackingGitBranch TrackingBranch => branchFactory.CreateTrackingBranch($"{RemoteName}/{Name}", IsMainBranch).OkValue;
    }
}
