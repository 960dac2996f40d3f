namespace Zenranix.Modeler.VersionControl.Status
{
    /// <summary>
    /// Head and Mine name the two sides of a conflict.
    /// </summary>
    public enum ConflictsDisplayMode
    {
        None,
        Conflicts,
        Head,
        Mine,
        // the names the status control of another generation gives these modes
        ConflictsAndHeadChanges = Conflicts,
        OnlyHeadChanges = Head,
        OnlyMyChanges = Mine
    }
}
