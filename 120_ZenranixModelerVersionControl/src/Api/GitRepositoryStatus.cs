namespace Zenranix.Modeler.VersionControl.Api
{
    public enum GitRepositoryStatus
    {
        Normal,
        Unknown,
        Rebasing,
        Merging,
        CherryPick,
        Revert,

        // the names the repository providers, the working-copy check and the app caption use
        Ok = Normal,
        None = Normal,
        RebaseInProgress = Rebasing,
        Conflict = Rebasing,
        ResolvingMerge = Merging,
        CherryPicking = CherryPick,
        ResolvingCherryPick = CherryPick,
        Reverting = Revert,
        ResolvingRevert = Revert
    }
}
