/*
 * Two-valued flag telling whether compared difference groups conflict or not.
 */
namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public enum DifferenceConflictState
    {
        NoConflict,
        Conflicted
    }
}
