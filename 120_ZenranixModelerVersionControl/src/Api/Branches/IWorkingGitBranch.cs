/*
 * A local branch that knows its remote name, upstream canonical name and tracking branch.
 */
namespace Zenranix.Modeler.VersionControl.Api.Branches
{
    public interface IWorkingGitBranch : ILocalGitBranch
    {
        string RemoteName { get; }

        string UpstreamCanonicalName { get; }

        ITrackingGitBranch TrackingBranch { get; }
    }
}
