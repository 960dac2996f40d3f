/*
 * Lists the outcomes a commit attempt can report to its caller.
 */
namespace Zenranix.Modeler.VersionControl
{
    public enum CommitResultState
    {
        Success,
        Failure,
        NothingToCommit,
        Conflicted,
        UpdateNecessary
    }
}
