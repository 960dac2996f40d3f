/*
 * Difference tied to a named list property of the object given by ID.
 */
namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences
{
    public interface IMergeableListDifference : IDifference
    {
        string PropertyName { get; }
    }
}
