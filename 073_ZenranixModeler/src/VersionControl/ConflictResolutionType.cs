/*
 * Names the two sides a conflict can be resolved to, local or incoming.
 */
namespace Zenranix.Modeler.VersionControl
{
    public enum ConflictResolutionType
    {
        Mine,
        Theirs
    }
}
