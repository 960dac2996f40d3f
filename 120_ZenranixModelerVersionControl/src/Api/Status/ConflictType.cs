namespace Zenranix.Modeler.VersionControl.Api.Status
{
    public enum ConflictType
    {
        None,
        Update,
        Merge,
        // the sides the conflict-info actions and the LibGit2 provider name
        Theirs,
        Ours,
        Base,
        // the name the project file merger gives a merge made outside the IDE
        ResolvedRepository = Merge
    }
}
