/*
 * Tells whether an object is still there, was created or was deleted.
 */
namespace Zenranix.Modeler.VersionControl.Diffing
{
    internal enum ObjectInfoState
    {
        StillThere,
        Created,
        Deleted
    }
}
