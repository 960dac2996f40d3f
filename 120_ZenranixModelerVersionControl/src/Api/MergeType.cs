/*
 * Merge direction: Normal, the default value, or Reversed.
 */
namespace Zenranix.Modeler.VersionControl.Api
{
    public enum MergeType
    {
        Normal,
        Reversed
    }
}
