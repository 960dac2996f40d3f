/*
 * Kinds of sync request that can be issued, such as regular, forced or manual.
 */
namespace Zenranix.Modeler.Jdm
{
    public enum SyncRequestType
    {
        Regular,
        Forced,
        Required,
        DependenciesChanged,
        Full,
        Manual,
        CreateBundle
    }
}
