/*
 * Possible outcomes of a commit attempt, including a conflict and a required update.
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
