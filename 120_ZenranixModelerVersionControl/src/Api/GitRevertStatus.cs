namespace Zenranix.Modeler.VersionControl.Api
{
    public enum GitRevertStatus
    {
        Reverted,
        Conflicts,
        NothingToRevert
    }
}
