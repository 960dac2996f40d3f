/*
 * Classifies a changed property as dependent, independent or a mergeable primitive.
 */
namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences
{
    public enum PropertyKind
    {
        Dependent,
        Independent,
        MergeablePrimitive
    }
}
