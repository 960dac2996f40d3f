namespace Zenranix.Modeler.VersionControl.Api.Status
{
    public enum ConflictType
    {
        None,
        Update,
        Merge
    }
}
