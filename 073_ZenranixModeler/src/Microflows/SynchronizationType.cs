/*
 * Chooses whether synchronization covers everything or only specific items, with All at zero.
 */
namespace Zenranix.Modeler.Microflows
{
    public enum SynchronizationType
    {
        All = 0,
        Specific
    }
}
