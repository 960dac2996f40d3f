namespace Zenranix.Modeler.VersionControl.Api.Status
{
    public enum RebaseStatus
    {
        Complete,
        Conflicts,
        InProgress,
        Aborted
    }
}
