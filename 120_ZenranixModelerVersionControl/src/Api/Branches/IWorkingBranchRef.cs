namespace Zenranix.Modeler.VersionControl.Api.Branches
{
    /// <summary>
    /// Reference to a local working branch (refs/heads/x).
    /// </summary>
    public interface IWorkingBranchRef : IBranchRef
    {
    }
}
