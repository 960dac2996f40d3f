namespace Zenranix.Modeler.VersionControl.Api.Status
{
    public enum RebaseStatus
    {
        Complete,
        Conflicts,
        InProgress,
        Aborted,
        // the names the rebase action and the LibGit2 provider set and read
        Abort,
        Finish,
        Someday,
        NeedToResolveConflicts,
        Conflict,
        Success
    }
}
