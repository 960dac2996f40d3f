namespace Zenranix.Modeler.VersionControl.Api.Branches
{
    /// <summary>
    /// A branch on the remote (origin), as listed by a fetch or ls-remote.
    /// </summary>
    public interface IRemoteGitBranch : IGitBranch
    {
    }
}
