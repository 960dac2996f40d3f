namespace Zenranix.Modeler.VersionControl.Api.Branches
{
    /// <summary>
    /// Reference to a branch as it is named on the remote.
    /// </summary>
    public interface IRemoteBranchRef : IBranchRef
    {
    }
}
