/*
 * Enumerates push modes: Unsupported is negative and None is zero.
 */
namespace Zenranix.Modeler.VersionControl
{
    public enum PushKind
    {
        Unsupported = -1,

        None = 0,

        Auto = 1,

        Manual = 2
    }
}
