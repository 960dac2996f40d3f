namespace Zenranix.Modeler.VersionControl.Api
{
    public enum GitRepositoryStatus
    {
        Normal,
        Unknown,
        Rebasing,
        Merging,
        CherryPick,
        Revert
    }
}
