/*
 * Kinds of change for a diff item: add, move, change, delete.
 */
namespace Zenranix.Modeler.MergeLib.UnitsAlgorithm
{
    public enum DiffItemType
    {
        Add,
        Move,
        Change,
        Delete
    }
}
