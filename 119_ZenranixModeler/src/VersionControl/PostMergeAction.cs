/*
 * Tells what follows a merge: either nothing or pulling changes.
 */
namespace Zenranix.Modeler.VersionControl
{
    public enum PostMergeAction
    {
        None,
        PullChanges
    }
}
