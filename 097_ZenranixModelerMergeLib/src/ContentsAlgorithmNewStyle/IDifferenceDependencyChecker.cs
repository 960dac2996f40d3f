/*
 * Tells whether two difference buckets depend on each other.
 */
namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public interface IDifferenceDependencyChecker
    {
        bool AreDependent(DifferenceBucket left, DifferenceBucket right);
    }
}
