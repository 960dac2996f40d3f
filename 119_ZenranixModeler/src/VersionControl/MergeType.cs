/*
 * Direction of a merge, Normal or Reversed, kept on the merge state.
 */
namespace Zenranix.Modeler.VersionControl
{
    public enum MergeType
    {
        Normal,
        Reversed
    }
}
