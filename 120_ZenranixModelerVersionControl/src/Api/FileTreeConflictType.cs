namespace Zenranix.Modeler.VersionControl.Api
{
    public enum FileTreeConflictType
    {
        None,
        ChangeDelete,
        DeleteChange,
        DeleteDelete
    }
}
