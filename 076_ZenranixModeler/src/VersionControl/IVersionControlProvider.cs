/*
 * Version-control queries and actions: local-change and up-to-date checks, commit with optional
 * silent mode and preset message, branch lookup and merge, trunk check, reverting all changes, and
 * the current revision number.
 */
namespace Zenranix.Modeler.VersionControl
{
    public interface IVersionControlProvider
    {
        bool HasLocalChanges(bool ignoreProjectDirChanges = false);
        bool IsUpToDate();
        CommitResult Commit(bool silent = false, string initialMessage = "", bool isWebModelerMergeCommit = false);
        bool Merge(IRevLine branch);
        bool IsTrunk();
        IRevLine GetBranch(string folderName, string branchName);
        void RevertAll();
		long GetCurrentRevision();
    }
}
