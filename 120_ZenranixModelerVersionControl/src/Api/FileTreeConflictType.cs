namespace Zenranix.Modeler.VersionControl.Api
{
    public enum FileTreeConflictType
    {
        None,
        ChangeDelete,
        DeleteChange,
        DeleteDelete,

        // the names the status readers use: git's DU/UD/DD codes and the conflict details texts
        DeletedByThem = ChangeDelete,
        LocalModification = ChangeDelete,
        DeletedByUs = DeleteChange,
        ModifiedInRepository = DeleteChange,
        BothDeleted = DeleteDelete,
        DeletedInRepository = DeleteDelete
    }
}
