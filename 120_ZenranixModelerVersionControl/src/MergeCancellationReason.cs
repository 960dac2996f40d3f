/*
 * Reasons a merge is cancelled: already merged, mixed revisions, uncommitted changes.
 */
namespace Zenranix.Modeler.VersionControl
{
    public enum MergeCancellationReason
    {
        RevisionsAlreadyMerged,
        MixedRevisions,
        UncommittedChanges
    }
}
