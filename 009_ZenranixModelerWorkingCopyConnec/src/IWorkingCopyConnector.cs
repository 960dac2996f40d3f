namespace Zenranix.Modeler.WorkingCopyConnector;

/// <summary>
/// Syncs a project's web-modeler working copy with the Team Server: the branch to merge from,
/// and finishing (committing at a revision) or cancelling the sync, which unlocks the web modeler.
/// </summary>
public interface IWorkingCopyConnector
{
    string GetBranchNameToMerge(string projectId);

    void Commit(string projectId, int revision);

    void Cancel(string projectId);
}
