/*
 * Enumerates the conflict kinds None, Update and Merge.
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
