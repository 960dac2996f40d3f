using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;
using Zenranix.Modeler.VersionControl.Api.Rebase;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api.Services;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Git;

/// <summary>
/// Contract for all Git work on a modelling project. Every member except
/// IsMprV2MergeDriverSupported reports failure as a VersionControlError inside a Result rather than
/// by throwing through this contract, so callers must inspect the Result before using its value.
/// </summary>
public interface IGitRepositoryService
{
    /// <summary>
    /// Reports which kind of clone the working directory holds as a GitRepositoryCloneType. Callers
    /// can use it to decide whether ConvertToFullClone is needed before history-wide operations.
    /// </summary>
    Result<GitRepositoryCloneType, VersionControlError> GetRepositoryCloneType(string workingDirectory);

    /// <summary>
    /// Yes or no is carried by success or failure: a successful Nothing means the directory is a
    /// Git repository. A failed Result is the negative answer, and callers cannot tell it apart
    /// from other errors without looking at the VersionControlError.
    /// </summary>
    Result<Nothing, VersionControlError> IsGitRepository(string workingDirectory);

    /// <summary>
    /// Returns the value of the given config <paramref name="key"/> in place.
    /// If value is missing operation returns a failure.
    /// </summary>
    Result<T, VersionControlError> GetConfigValue<T>(string workingDirectory, string key);

    /// <summary>
    /// Configures the repository for cross-platform line endings.
    /// Sets core.autocrlf=false and configures .gitattributes for proper line ending handling.
    /// </summary>
    Result<Nothing, VersionControlError> ConfigureLineEndingsSettings(string repository);

    /// <summary>
    /// Returns the value of the given config <paramref name="key"/> in place.
    /// If value is missing default value is returned.
    /// </summary>
    Result<T, VersionControlError> GetConfigValueOrDefault<T>(string workingDirectory, string key);

    /// <summary>
    /// Current user's config value for the given <paramref name="key"></paramref>.
    /// If value is missing operation returns a failure.
    /// </summary>
    Result<T, VersionControlError> GetConfigValue<T>(string key);

    /// <summary>
    /// Current user's config value for the given <paramref name="key"></paramref>.
    /// If value is missing default value is returned
    /// </summary>
    Result<T, VersionControlError> GetConfigValueOrDefault<T>(string key);

    /// <summary>
    /// Sets a config value in place for a specified <paramref name="key"/>.
    /// </summary>
    Result<Nothing, VersionControlError> SetConfigValue<T>(string workingDirectory, string key, T value);

    /// <summary>
    /// Sets a global config value for a specified <paramref name="key"/>.
    /// </summary>
    Result<Nothing, VersionControlError> SetConfigValue<T>(string key, T value);

    /// <summary>
    /// Unsets a config value in place for a specified <paramref name="key"/>.
    /// If config value is missing just returns success Result
    /// </summary>
    Result<Nothing, VersionControlError> UnsetConfigValue(string workingDirectory, string key);

    /// <summary>
    /// Rewrites the remote URI for the specified branch.
    ///
    /// Please note that this will remove you from the Zenranix Portal's collaboratorlist if the previous owner was Zenranix,
    /// and add you to it if the owner is now Zenranix.
    ///
    /// You will need to ensure you have access to the GitHub or GitLab repository that you are providing the URI for.
    /// </summary>
    Result<Nothing, VersionControlError> RewriteRemoteUri(string workingDirectory, string branchName, Uri remoteUri);

    /// <summary>
    /// Checks out a <paramref name="branchSpec"/> into the working directory. This can be a simple branch name a remote branch
    /// e.g. origin/main or specify branch name and create new, based on passed branch, in form name:branch, e.g. main2:origin/main.
    /// </summary>
    /// <param name="workingDirectory">The repository's working directory.</param>
    /// <param name="branchSpec">The branch/remote/commit to check out.</param>
    Result<GitCheckoutResult, VersionControlError> Checkout(string workingDirectory, string branchSpec);

    /// <summary>
    /// Checks out the given <paramref name="treeish"/> for the given <paramref name="fileOrFolderPath"/> into the
    /// working directory.
    /// </summary>
    /// <param name="workingDirectory">The repository's working directory.</param>
    /// <param name="treeish">The branch/remote/commit or any tree-ish expression.</param>
    /// <param name="fileOrFolderPath">The path to the file or folder to check out, relative to the working directory.</param>
    Result<GitCheckoutResult, VersionControlError> Checkout(string workingDirectory, string treeish, string fileOrFolderPath);

    /// <summary>
    /// Restores the content of a file at path <paramref name="fileOrFolderPath"/> from the given
    /// <paramref name="commitishOrBranchSpec"/> into the working directory.
    /// </summary>
    /// <param name="workingDirectory">The repository's working directory.</param>
    /// <param name="commitishOrBranchSpec">Commitish or branchSpec like <code>origin/master</code> or <code>branch2:origin/master</code> </param>
    /// <param name="fileOrFolderPath">The path to a file or a folder in the workingDirectory</param>
    Result<Nothing, VersionControlError> Restore(string workingDirectory, string commitishOrBranchSpec, string fileOrFolderPath);

    /// <summary>
    /// Removes the local file at <paramref name="fileOrFolderPath"/>. This will not stage the deletion,
    /// use Stage to do that. This method removes files and folders recursively.
    /// </summary>
    Result<Nothing, VersionControlError> RemoveFile(string workingDirectory, string fileOrFolderPath);

    /// <summary>
    /// Gets the current branch.
    /// </summary>
    Result<IWorkingGitBranch, VersionControlError> GetCurrentBranch(string workingDirectory);

    /// <summary>
    /// Fetches remote changes
    /// </summary>
    Result<Nothing, VersionControlError> Fetch(string workingDirectory, GitSignature signature, bool isAutoFetch = false);

    /// <summary>
    /// Re-Fetches the remote branch.
    ///
    /// If the last commit sha is different from the remote branch after fetching again.
    /// It deletes the tempgit folder that is used to compare project documents between different commits,
    /// and then fetches a new copy of the remote latest change.
    /// </summary>
    /// <param name="workingDirectory">The repository's working directory.</param>
    Result<Nothing, VersionControlError> ReFetch(string workingDirectory);

    /// <summary>
    /// Gets the the remote tracking branches of the current working branch.
    /// </summary>
    Result<IList<ITrackingGitBranch>, VersionControlError> GetTrackingBranches(string workingDirectory);

    /// <summary>
    /// Gets the current working branch's inbound or outbound commits.
    ///
    /// Inbound are commits made remotely, but not on the local copy (yet).
    /// Outbound are commits made locally, but not on the remote. (yet)
    /// </summary>
    Result<(int inboundCommits, int outboundCommits), VersionControlError> GetCommitCounters(string workingDirectory);

    /// <summary>
    /// Gets whether the current working branch is tracking a remote.
    /// </summary>
    Result<bool, VersionControlError> IsCurrentBranchTracking(string workingDirectory);

    /// <summary>
    /// Gets the current working branch's uncommitted changes.
    /// </summary>
    Result<IList<FileChange>, VersionControlError> GetChangesOnDisk(string workingDirectory);

    /// <summary>
    /// Creates a new commit with the give message.
    /// </summary>
    /// <param name="workingDirectory">The repository's working directory.</param>
    /// <param name="signature">Signature of the author of the commit.</param>
    /// <param name="commitMessage">The message of the commit.</param>
    /// <param name="revisionMetadata">Optional metadata associated with the commit (e.g. sprint and assigned users).</param>
    Result<Revision, VersionControlError> Commit(
        string workingDirectory,
        GitSignature signature,
        string commitMessage,
        IRevisionMetadata? revisionMetadata);

    /// <summary>
    /// Overload that returns Nothing instead of the created Revision and takes a SignatureMode
    /// instead of revision metadata. Use the other overload when the new commit's revision is
    /// needed afterwards.
    /// </summary>
    Result<Nothing, VersionControlError> Commit(string workingDirectory, GitSignature signature, string commitMessage, SignatureMode signatureMode);

    /// <summary>
    /// Converts a shallow clone into a full clone by fetching the entire history of the current branch.
    /// </summary>
    Result<Nothing, VersionControlError> ConvertToFullClone(string workingDirectory);

    /// <summary>
    /// Returns the status of the repository, like uncommitted changes, inbound or outbound commits etc.
    /// </summary>
    Result<GitRepositorySynchronizationStatus, VersionControlError> CheckRepositoryStatus(string workingDiretory);

    /// <summary>
    /// CLean the file and remove git history and rewrite with new name.
    /// </summary>
    /// <param name="workingDirectory">The folder containing the Main Modelsource.</param>
    /// <param name="remoteUri">The remote url.</param>
    /// <returns>Nothing or a failure</returns>
    Result<Nothing, VersionControlError> Clean(string workingDirectory, Uri? remoteUri);

    /// <summary>
    /// Reads the notes attached to the object with the given sha and returns them as one string.
    /// </summary>
    Result<string, VersionControlError> ReadObjectNotes(string workingDirectory, string objectSha);

    /// <summary>
    /// Pull that takes the remote URI explicitly and returns only success or failure.
    /// </summary>
    Result<Nothing, VersionControlError> SilentPull(string workingDirectory, Uri remoteUri);

    /// <summary>
    /// Retrieves blob content for the object with the given sha from the given remote URI. It is
    /// paired with ReadObjectNotes and AddObjectNotes, which work on the same object notes.
    /// </summary>
    Result<Nothing, VersionControlError> PullObjectBlobs(string workingDirectory, string objectSha, Uri remoteUri);

    /// <summary>
    /// Executes a dry-run 3-way merge between the current working branch and the specified branch
    /// using <c>Sprintr.Merge.ThreewayMerge.Scan()</c>, which performs real content-level MPR merge analysis
    /// without writing any files to disk. As a side effect, populates the current MPR file-based cache (Conflict and Changed lists).
    /// The caller is responsible for clearing both caches first via <c>Sprintr.Merge.MergePreparation.ClearCurrentMprConflictsFileBase()</c>
    /// and <c>Sprintr.Merge.MergePreparation.ClearCurrentMprChangedFileBase()</c>.
    /// Falls back to an empty result with a warning on failure.
    /// </summary>
    /// <param name="projectFilePath">Path to a Modeler project (.mpr file).</param>
    Result<MprConflictInfo, VersionControlError> GetMprConflicts(string projectFilePath);

    /// <summary>
    /// Writes the MPR versions involved in a conflict for the given project file and returns their
    /// paths as MergeSpecificFilePaths. With overwriteIfExist left false, copies already on disk
    /// are not meant to be replaced.
    /// </summary>
    Result<MergeSpecificFilePaths, VersionControlError> SaveConflictingMprs(string projectFilePath, bool overwriteIfExist = false);

    /// <summary>
    /// Writes the named MPR file as it exists at each of the base, mine and theirs tree-ishes. Each
    /// tree-ish is nullable, so a caller may ask for only some of the three sides.
    /// </summary>
    Result<MergeSpecificFilePaths, VersionControlError> SaveMprsFor(string workingDirectory, string mprFileName, string? baseTreeish, string? mineTreeish, string? theirsTreeish);

    /// <summary>
    /// Persists the given rebase state. There is no working directory parameter, so the state
    /// object must identify its own repository.
    /// </summary>
    Result<Nothing, VersionControlError> UpdateRebaseState(IRebaseState state);

    /// <summary>
    /// Returns the full rebase state. GetShortRebaseState returns a smaller IShortRebaseState for
    /// callers that need less.
    /// </summary>
    Result<IRebaseState, VersionControlError> GetRebaseState(string workingDirectory);

    /// <summary>
    /// Lighter counterpart of GetRebaseState that returns IShortRebaseState.
    /// </summary>
    Result<IShortRebaseState, VersionControlError> GetShortRebaseState(string workingDirectory);

    /// <summary>
    /// Marks the file at relativePath as resolved. When removeConflictCacheDirectory is true, the
    /// cached conflict files for it are also removed, so later conflict views cannot reuse them.
    /// </summary>
    Result<Nothing, VersionControlError> MarkConflictAsResolved(string workingDirectory, string relativePath, bool removeConflictCacheDirectory);

    /// <summary>
    /// Attaches a note with the given message under refNotes. The signature records who wrote the
    /// note.
    /// </summary>
    Result<Nothing, VersionControlError> AddObjectNotes(string workingDirectory, GitSignature signature, string refNotes, string message);

    /// <summary>
    /// True when the project file in the working directory is currently in a conflicted state.
    /// </summary>
    Result<bool, VersionControlError> IsProjectFileConflicted(string workingDirectory);

    /// <summary>
    /// Rebases the current branch. RebaseOption selects the action, and the signature is used for
    /// any commits the rebase rewrites.
    /// </summary>
    Result<Nothing, VersionControlError> Rebase(string workingDirectory, GitSignature signature, RebaseOption option);

    /// <summary>
    /// Returns whether a local branch with the given <paramref name="branchName"/> exists.
    /// </summary>
    Result<bool, VersionControlError> LocalBranchExists(string workingDirectory, string branchName);

    /// <summary>
    /// Pushes <paramref name="refSpec">ref specs</paramref> to the upstream repository configured for the working branch. If certain refspecs
    /// are excluded, all branches will be pushed.
    /// </summary>
    /// <param name="workingDirectory">The repository's working directory.</param>
    /// <param name="refSpec">Branch or list of branches to push.</param>
    Result<Nothing, VersionControlError> Push(string workingDirectory, Option<IReadOnlyList<string>> refSpec);

    /// <summary>
    /// Deletes the tag with the given <paramref name="tagName"/>.
    /// </summary>
    Result<Nothing, VersionControlError> DeleteTag(string workingDirectory, string tagName);

    /// <summary>
    /// Creates a new tag from an immutable revision with given name and annotation.
    /// </summary>
    /// <param name="workingDirectory">The repository's working directory.</param>
    /// <param name="signature">Signature of the author of the tag.</param>
    /// <param name="revisionHash">Revision's hash where the tag should be created.</param>
    /// <param name="tagName">The created tag's name.</param>
    /// <param name="tagAnnotation">Text annotation for the given tag.</param>
    Result<Nothing, VersionControlError> CreateTag(
        string workingDirectory,
        GitSignature signature,
        string revisionHash,
        string tagName,
        string tagAnnotation);

    /// <summary>
    /// Creates a local branch at the given revision and returns it as an IWorkingGitBranch ready
    /// for Checkout or RemoveLocalBranch.
    /// </summary>
    Result<IWorkingGitBranch, VersionControlError> CreateBranch(string workingDirectory, string branchName, string revision);

    /// <summary>
    /// Removes a local branch given as an IWorkingGitBranch. DeleteBranch accepts any IGitBranch
    /// instead.
    /// </summary>
    Result<Nothing, VersionControlError> RemoveLocalBranch(string workingDirectory, IWorkingGitBranch branch);

    /// <summary>
    /// Merges branchName into the current branch. The fast-forward strategy decides whether a
    /// fast-forward is allowed, and the signature is used for any merge commit; the outcome is
    /// reported as GitMergeStatus.
    /// </summary>
    Result<GitMergeStatus, VersionControlError> Merge(
        string workingDirectory,
        string branchName,
        GitSignature signature,
        GitFastForwardStrategy fastForwardStrategy);

    /// <summary>
    /// Aborts a merge in progress. It belongs with Merge, just as CherryPickAbort belongs with
    /// CherryPick and RevertAbort with RevertCommit.
    /// </summary>
    Result<Nothing, VersionControlError> MergeAbort(string workingDirectory);

    /// <summary>
    /// Aborts a cherry-pick in progress, for example after CherryPick stopped on conflicts.
    /// </summary>
    Result<Nothing, VersionControlError> CherryPickAbort(string workingDirectory);

    /// <summary>
    /// Aborts a revert in progress that was started by RevertCommit.
    /// </summary>
    Result<Nothing, VersionControlError> RevertAbort(string workingDirectory);

    /// <summary>
    /// This method removes local branches with the same name as the remote tracking branch
    /// Returns branch name
    /// </summary>
    Result<string, VersionControlError> GetHeadTrackedBranchName(string workingDirectory);

    /// <summary>
    /// This method returns the sha of HEAD of the remote tracking branch
    /// </summary>
    Result<string, VersionControlError> GetHeadTrackedBranchSha(string workingDirectory);

    /// <summary>
    /// Turns a plain directory into a Git repository tied to the given branch and remote URL, and
    /// returns a string describing the result.
    /// </summary>
    Result<string, VersionControlError> MakeDirectoryVersioned(string workingDirectory, string branchName, string remoteUrl);

    /// <summary>
    /// True when the index still holds unmerged entries. Commit or continue a rebase only after
    /// this is false.
    /// </summary>
    Result<bool, VersionControlError> IsIndexHasConflicts(string workingDirectory);

    /// <summary>
    /// Returns whether the working directory should be updated from its remote.
    /// </summary>
    Result<bool, VersionControlError> IsUpdateNecessary(string workingDirectory);

    /// <summary>
    /// Deletes any IGitBranch, including remote-tracking ones, unlike RemoveLocalBranch.
    /// </summary>
    Result<Nothing, VersionControlError> DeleteBranch(string workingDirectory, IGitBranch branch);

    /// <summary>
    /// Checks remote repository, in case of identifying if remote repository empty:
    /// verifies possible versions of references and return true for non empty otherwise false.
    /// In case of connection issues returns error.
    ///
    /// It uses multiple verification algorithms because of a multitude of providers and usage scenarios.
    /// Because of empty string is a valid argument for plain text protocols we need to verify possible scenarios.
    /// </summary>
    Result<CheckRemoteRepositoryEmptyResult, VersionControlError> CheckRemoteRepositoryIsEmpty(CheckRemoteRepositoryEmptyRequest request);

    /// <summary>
    /// Gets list of the remote branches for specified remote url.
    /// </summary>
    Result<List<IRemoteGitBranch>, VersionControlError> ListRemoteBranches(string remoteUrl);

    /// <summary>
    /// Reverts a single commit by sha on the current branch. GitRevertStatus reports how it ended,
    /// and a revert left in progress can be undone with RevertAbort.
    /// </summary>
    Result<GitRevertStatus, VersionControlError> RevertCommit(string workingDirectory, string commitSha);

    /// <summary>
    /// Deletes local branches other than exceptBranch. Pass the current working branch as
    /// exceptBranch, otherwise the branch that is checked out could be among those removed.
    /// </summary>
    Result<Nothing, VersionControlError> DeleteExtraBranches(string workingDirectory, IWorkingGitBranch exceptBranch);

    /// <summary>
    /// Returns the local checkout details for the project file. isSprintrProject selects how the
    /// project is treated.
    /// </summary>
    Result<GitLocalCheckoutDetails, VersionControlError> GetLocalCheckout(string projectFilePath, bool isSprintrProject);

    /// <summary>
    /// Variant of GetLocalCheckout for use while a rebase is running.
    /// </summary>
    Result<GitLocalCheckoutDetails, VersionControlError> GetLocalCheckoutForRebase(string projectFilePath, bool isSprintrProject);

    /// <summary>
    /// Returns paths of all files in conflict. GetConflictingMprFiles narrows this to MPR v2 files.
    /// </summary>
    Result<IEnumerable<string>, VersionControlError> GetConflictingFiles(string workingDirectory);

    /// <summary>
    /// Detects MPR v2 files with merge conflicts in the repository.
    /// Scans for directory-based MPR v2 format and checks for unresolved merge conflicts.
    /// Returns relative paths of all MPR v2 files that contain conflict markers.
    /// </summary>
    Result<IEnumerable<string>, VersionControlError> GetConflictingMprFiles(string workingDirectory);

    /// <summary>
    /// True when the current branch holds commits that have not yet reached its remote.
    /// </summary>
    Result<bool, VersionControlError> NonPushedCommitsExist(string workingDirectory);

    /// <summary>
    /// Applies one commit onto the current branch. It takes the project file path rather than the
    /// working directory. The bool result tells whether the pick went through, and a pick left
    /// unfinished is cleared with CherryPickAbort.
    /// </summary>
    Result<bool, VersionControlError> CherryPick(string projectFilePath, string commitHash, GitSignature signature);

    /// <summary>
    /// Lists the repository's tags as RevTag values. Use CreateTag and DeleteTag to change them.
    /// </summary>
    Result<IEnumerable<RevTag>, VersionControlError> GetTags(string workingDirectory);

    /// <summary>
    /// Resets the current index to HEAD.
    /// </summary>
    Result<Nothing, VersionControlError> Reset(string workingDirectory);

    /// <summary>
    /// Returns version information for one file path. The repository is derived from the path, so
    /// no working directory is passed.
    /// </summary>
    Result<VersionedFileInfo, VersionControlError> GetFileInfo(string filePath);

    /// <summary>
    /// Gets the list of all commits in a branch that match the given commit filters. This method is optimized to return all the commits into a single function call. It loads
    /// commits in a background thread much faster and consumes less memory.
    /// </summary>
    /// <param name="workingDirectory">git working copy path</param>
    /// <param name="branch">branch name</param>
    /// <param name="startRevision">optional start revision (empty means the newest ==> last commit used to select commits in the local Git history)</param>
    /// <param name="endRevision">optional end revision (empty means the oldest commit)</param>
    /// <param name="maxCommits">maximum number of commits per request</param>
    /// <param name="unitIds">The guids of the units to filter for.</param>
    Result<BranchHistoryResult, VersionControlError> GetBranchHistory(
        string workingDirectory,
        IGitBranch branch,
        Option<Revision.HashRevision> startRevision,
        Option<Revision.HashRevision> endRevision,
        Option<int> maxCommits,
        HashSet<Guid> unitIds);

    /// <summary>
    /// Copies the file with the given path to the specified destination from the branches tracking HEAD revision.
    /// </summary>
    /// <param name="versionedFilePath">The path to the file to copy. This path is relative to the working directory.</param>
    /// <param name="destinationPath">The path to destination of the copied file.</param>
    Result<Nothing, VersionControlError> WriteBaseFile(string versionedFilePath, string destinationPath);

    /// <summary>
    /// Determine if the given file has pending changes.
    /// </summary>
    /// <param name="filePath">Path to a file or directory that is versioned.</param>
    Result<bool, VersionControlError> HasChangesByFilePath(string filePath);

    /// <summary>
    /// Returns the common ancestor sha of the given commits. It is given as a params array, so any
    /// number may be passed, and fewer than two leave no real common ancestor to look for.
    /// </summary>
    Result<string, VersionControlError> GetMergeBase(string workingDirectory, params string[] commits);

    /// <summary>
    /// Stages the file at <paramref name="path"/>.
    /// </summary>
    /// <param name="workingDirectory">The working directory of the repository.</param>
    /// <param name="path">The path to the file, relative to the working directory.</param>
    Result<Nothing, VersionControlError> Stage(string workingDirectory, string path);

    /// <summary>
    /// Returns the full status of the repository.
    /// </summary>
    /// <param name="workingDirectory">The working directory of the repository.</param>
    Result<GitRepositoryStatus, VersionControlError> GetRepositoryStatus(string workingDirectory);

    /// <summary>
    /// Handles different forks of <c>git worktree add</c> command.
    /// <remarks>
    /// Trying <c>-B</c> option first, it's more specific.
    /// <cref>https://git-scm.com/docs/git-worktree#Documentation/git-worktree.txt--Bltbranchgtltcommitishgt</cref>
    /// </remarks>
    /// <remarks>
    /// Fallbacks to <c>--detach</c> option after to cover all other cases.
    /// <cref>https://git-scm.com/docs/git-worktree#Documentation/git-worktree.txt---detach</cref>
    /// </remarks>
    /// </summary>
    /// <param name="workingDirectory">The path where command will run. Usually path to the record folder.</param>
    /// <param name="path">The path to the folder where a new worktree is created.</param>
    /// <param name="sha">SHA of branch or commit that will be used as a worktree.</param>
    /// <param name="noCheckout"><c>true</c>, if new worktree should be created as a bare otherwise full clone</param>
    Result<Nothing, VersionControlError> WorktreeAdd(string workingDirectory, string path, string sha, bool noCheckout = false);

    /// <summary>
    /// Returns a list of worktrees.
    /// </summary>
    /// <param name="workingDirectory">The path where command will run. Usually path to the record folder.</param>
    Result<IList<string>, VersionControlError> WorktreeList(string workingDirectory);

    /// <summary>
    /// Removes the specified worktree folders.
    /// </summary>
    /// <param name="workingDirectory">The path where command will run. Usually path to the record folder.</param>
    /// <param name="path">Worktree path</param>
    Result<Nothing, VersionControlError> WorktreeRemove(string workingDirectory, string path);

    /// <summary>
    /// Prepares the worktree folder by calling different forks of <c>git worktree add</c> command.
    /// <remarks>
    /// Worktree folder can be empty or may have content that was created by previous run of the <c>git worktree add</c>.
    /// It's done like this in order to not delete and create worktree from scratch between merges.
    /// As soon as, every merge uses the same worktree, but different commits.
    /// </remarks>
    /// <remarks>
    /// In the rare scenarios, the <c>.git\worktrees\thats_path</c> folder may not exist and subsequent merge fails with 'not a git repository' error.
    /// In such case, the folder is recreated by the same statement.
    /// </remarks>
    /// </summary>
    /// <param name="workingDirectory">The path where command will run. Usually path to the record folder.</param>
    /// <param name="path">The path to the folder where a new worktree is created.</param>
    /// <param name="sha">SHA of branch or commit that will be used as a worktree.</param>
    /// <param name="noCheckout"><c>true</c>, if new worktree should be created as a bare otherwise full clone</param>
    Result<Nothing, VersionControlError> WorktreeAddOrRewrite(string workingDirectory, string path, string sha, bool noCheckout = false);

    /// <summary>
    /// Removes all worktree folders in the <paramref name="folder"/>.
    /// </summary>
    /// <param name="workingDirectory">The path where command will run. Usually path to the record folder.</param>
    /// <param name="folder">The path to the folder where cleanup should happen.</param>
    Result<Nothing, VersionControlError> WorktreeRemoveAllIn(string workingDirectory, string folder);

    /// <summary>
    /// Returns commit on which the HEAD references.
    /// </summary>
    Result<Revision, VersionControlError> GetHeadRevision(string workingDirectory);

    /// <summary>
    /// Returns whether the branch has back references to remote.
    /// </summary>
    Result<bool, VersionControlError> IsBranchTracking(string workingDirectory, IGitBranch branch);

    /// <summary>
    /// Adds file to the index.
    /// </summary>
    Result<Nothing, VersionControlError> AddFileToIndex(string workingDirectory, string path);

    /// <summary>
    /// Checks if MPR v2 merge driver is supported by the Modeler executable.
    /// Executes "dravovioer.exe -version" and verifies if the output contains 'MPRV2MERGE' in supported add-ons.
    /// </summary>
    /// <returns>True if MPR v2 merge driver is supported, false otherwise</returns>
    bool IsMprV2MergeDriverSupported();
}
