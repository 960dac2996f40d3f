/*
 * Lists the three outcomes a commit can report: committed, merged or rejected.
 */
namespace Zenranix.Modeler.Undo
{
    internal enum CommitResult
    {
        Committed,
        Merged,
        Rejected
    }
}
