/*
 * Kind of conflict on a file: none, one from an update, or one from a merge.
 */
namespace Zenranix.Modeler.VersionControl.Status
{
    public enum ConflictType
    {
        None,
        Update,
        Merge,
    }
}
