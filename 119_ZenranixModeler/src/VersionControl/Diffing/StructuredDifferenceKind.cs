/*
 * Gives the kind of a structured difference: create, delete, change or move.
 */
namespace Zenranix.Modeler.VersionControl.Diffing
{
    internal enum StructuredDifferenceKind
    {
        Create,
        Delete,
        Change,
        Move
    }
}
