namespace Zenranix.Modeler.VersionControl.Api
{
    /// <summary>
    /// How a revert ended. The LibGit2Sharp path, the command-line path and the revert operation
    /// read it under their own names: Done, Success, Completed and Reverted are one status, as are
    /// EmptyCommit and NothingToRevert.
    /// </summary>
    public enum GitRevertStatus
    {
        Reverted,
        Done = Reverted,
        Success = Reverted,
        Completed = Reverted,
        Conflict,
        NothingToRevert,
        EmptyCommit = NothingToRevert
    }
}
