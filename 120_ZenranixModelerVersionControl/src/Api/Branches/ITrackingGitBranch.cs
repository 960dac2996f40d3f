namespace Zenranix.Modeler.VersionControl.Api.Branches
{
    /// <summary>
    /// The local remote-tracking branch (refs/remotes/origin/x) of a working branch.
    /// </summary>
    public interface ITrackingGitBranch : ILocalGitBranch
    {
    }
}
