/*
 * How an opened project is versioned: not at all, externally, or through Sprintr.
 */
namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
    public enum VersionControlType
    {
        None,
        External,
        Sprintr
    }
}
