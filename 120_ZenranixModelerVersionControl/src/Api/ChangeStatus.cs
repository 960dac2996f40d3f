/*
 * Two enums describe a change: the kind of item changed, and its status.
 */
namespace Zenranix.Modeler.VersionControl.Api
{
    public enum ChangeKind
    {
        None,
        File,
        Directory,
        Other
    }

    public enum ChangeStatus
    {
        /// <summary>
        /// Zero is 0 and None is 1, so the default value is Zero.
        /// </summary>
        Zero,
        None,
        NotVersioned,
        Normal,
        Added,
        Missing,
        Deleted,
        Replaced,
        Modified,
        Merged,
        Conflicted,
        Ignored,
        Obstructed,
        External,
        Incomplete
    }
}
