/*
 * Compares two sourced difference groups and reports whether they conflict.
 */
namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    internal interface IConflictDetector
    {
        DifferenceConflictState CheckForConflicts(DifferenceGroup.Sourced left, DifferenceGroup.Sourced right);
    }
}
