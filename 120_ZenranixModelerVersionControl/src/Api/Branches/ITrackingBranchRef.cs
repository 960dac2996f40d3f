namespace Zenranix.Modeler.VersionControl.Api.Branches
{
    /// <summary>
    /// Reference to a remote-tracking branch (refs/remotes/origin/x).
    /// </summary>
    public interface ITrackingBranchRef : IBranchRef
    {
    }
}
