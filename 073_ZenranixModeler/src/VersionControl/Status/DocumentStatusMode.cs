/*
 * The three document status modes: Conflicts, Head and Mine.
 */
namespace Zenranix.Modeler.VersionControl.Status
{
    public enum DocumentStatusMode
    {
        Conflicts,
        Head,
        Mine
    }
}
