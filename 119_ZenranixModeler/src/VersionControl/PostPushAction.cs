/*
 * Tells what follows a push: either nothing or pulling changes.
 */
namespace Zenranix.Modeler.VersionControl
{
    public enum PostPushAction
    {
        None,
        PullChanges
    }
}
