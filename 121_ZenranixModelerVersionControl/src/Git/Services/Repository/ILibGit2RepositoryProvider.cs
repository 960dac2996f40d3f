/*
 * Declares the internal contract for repository work done through LibGit2Sharp: configuration,
 * branches, tags, commits, push, merge, rebase state, conflicts and notes. Every member declared
 * here reports failure as a VersionControlError inside a Result rather than as a plain return
 * value, so callers must check the result before using its value. Most members address a
 * repository by its working directory string, while a few take a project file path, a single file
 * path, or an already opened LibGit2Sharp repository.
 */
using System;
using System.Collections.Generic;
using LibGit2Sharp;
using LibGit2Sharp.Handlers;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Git.Services.Repository
{
    /// <summary>
    /// Extends IGitRepositoryFallbackProvider, so an implementation must supply those members as
    /// well. Because it is internal, only this assembly can see it.
    /// </summary>
    internal interface ILibGit2RepositoryProvider : IGitRepositoryFallbackProvider
    {
        Result<T, VersionControlError> GetConfigValue<T>(string workingDirectory, string key);

        Result<T, VersionControlError> GetConfigValueOrDefault<T>(string workingDirectory, string key);

        /// <summary>
        /// These overloads take only the key and no working directory, so they cannot be pointed at
        /// one repository's configuration.
        /// </summary>
        Result<T, VersionControlError> GetConfigValue<T>(string key);

        Result<T, VersionControlError> GetConfigValueOrDefault<T>(string key);

        Result<Nothing, VersionControlError> SetConfigValue<T>(string key, T value);

        Result<Nothing, VersionControlError> SetConfigValue<T>(string workingDirectory, string key, T value);

        Result<Nothing, VersionControlError> UnsetConfigValue(string workingDirectory, string key);

        Result<Nothing, VersionControlError> RewriteRemoteUri(string workingDirectory, string branchName, Uri remoteUri);

        Result<IList<ITrackingGitBranch>, VersionControlError> GetTrackingBranches(string workingDirectory);

        /// <summary>
        /// The callback's two string arguments match IGitReadNotesOperation.Execute (project
        /// directory, object SHA), so that method can be passed here. The notes come back keyed by
        /// LibGit2Sharp ObjectId, and that dictionary type is exactly what RestoreUnpublishedNotes
        /// accepts, so a saved result can be handed straight back.
        /// </summary>
        Result<Dictionary<ObjectId, string>, VersionControlError> SaveUnpublishedNotes(string workingDirectory, Func<string, string, Result<string, VersionControlError>> readObjectNotes);

        /// <summary>
        /// Needs a GitSignature because LibGit2Sharp records an author and a committer for each
        /// note it writes.
        /// </summary>
        Result<Nothing, VersionControlError> RestoreUnpublishedNotes(string workingDirectory, GitSignature signature, Dictionary<ObjectId, string> notes);

        /// <summary>
        /// The pair is the number of tracked commits not yet local and the number of local commits
        /// not on the tracked branch.
        /// </summary>
        Result<(int behindBy, int aheadBy), VersionControlError> GetCommitCounters(string workingDirectory);

        Result<bool, VersionControlError> IsCurrentBranchTracking(string workingDirectory);

        /// <summary>
        /// Returns the remote's name, its URL and its fetch refspecs together as one tuple in a
        /// single call.
        /// </summary>
        Result<(string remoteName, Uri remoteUrl, List<string> fetchRefSpecs), VersionControlError> ExtractRemoteDetails(string workingDirectory);

        Result<IWorkingGitBranch, VersionControlError> GetCurrentBranch(string workingDirectory);

        /// <summary>
        /// Besides the message and signature, the commit takes an IRevisionMetadata.
        /// </summary>
        Result<Revision, VersionControlError> Commit(string workingDirectory, GitSignature signature, string commitMessage, IRevisionMetadata revisionMetadata);

        Result<GitRepositorySynchronizationStatus, VersionControlError> CheckRepositoryStatus(string workingDirectory);

        Result<MprConflictInfo, VersionControlError> GetMprConflicts(string projectFilePath);

        /// <summary>
        /// Takes the project file path rather than a working directory. Because overwriteIfExist
        /// defaults to false, callers must opt in to overwriting.
        /// </summary>
        Result<MergeSpecificFilePaths, VersionControlError> SaveConflictingMprs(string projectFilePath, IGitRepositoryService gitRepositoryService, bool overwriteIfExist = false);

        /// <summary>
        /// Takes the three revisions of a three-way merge (base, mine and theirs) for one named MPR
        /// file inside the working directory.
        /// </summary>
        Result<MergeSpecificFilePaths, VersionControlError> SaveMprsFor(string workingDirectory, string mprFileName, string baseRevision, string mineRevision, string theirsRevision, IGitRepositoryService gitRepositoryService);

        /// <summary>
        /// Takes no working directory, only an IRebaseState, which is the same type that
        /// GetRebaseState returns.
        /// </summary>
        Result<Nothing, VersionControlError> UpdateRebaseState(IRebaseState state);

        Result<IShortRebaseState, VersionControlError> GetShortRebaseState(string workingDirectory);

        Result<IRebaseState, VersionControlError> GetRebaseState(string workingDirectory);

        Result<string, VersionControlError> GetRebaseHeadName(string workingDirectory);

        Result<Nothing, VersionControlError> MarkConflictAsResolved(IGitRepositoryService gitRepositoryService, string workingDirectory, string relativePath, bool removeConflictCacheDirectory);

        Result<bool, VersionControlError> IsProjectFileConflicted(string workingDirectory);

        Result<bool, VersionControlError> LocalBranchExists(string workingDirectory, string branchName);

        /// <summary>
        /// Takes a LibGit2Sharp Remote and an explicit refspec list, so the caller chooses exactly
        /// which refs are pushed.
        /// </summary>
        Result<Nothing, VersionControlError> Push(string workingDirectory, Remote remote, IReadOnlyList<string> refSpec);

        Result<Nothing, VersionControlError> DeleteTag(string workingDirectory, string tagName);
        
        Result<Nothing, VersionControlError> CreateTag(string workingDirectory, GitSignature signature, string revisionHash, string tagName, string tagAnnotation);

        Result<IWorkingGitBranch, VersionControlError> CreateBranch(string workingDirectory, string branchName, string revision);

        Result<Nothing, VersionControlError> RemoveLocalBranch(string workingDirectory, IWorkingGitBranch branch);

        /// <summary>
        /// Unlike most members, this works on an IRepository and a LibGit2Sharp Branch that the
        /// caller already holds, so the repository must be opened before the call. The
        /// FastForwardStrategy passed in selects how fast-forwarding is handled.
        /// </summary>
        Result<GitMergeStatus, VersionControlError> Merge(IRepository repository, Branch branch, GitSignature signature, FastForwardStrategy strategy);

        Result<string, VersionControlError> GetHeadTrackedBranchName(string workingDirectory);

        Result<string, VersionControlError> GetHeadTrackedBranchSha(string workingDirectory);

        Result<string, VersionControlError> GetDefaultBranchRef(string workingDirectory);

        Result<string, VersionControlError> MakeDirectoryVersioned(string workingDirectory, string branchName, string remoteUrl);

        Result<bool, VersionControlError> IsIndexHasConflicts(string workingDirectory);

        Result<bool, VersionControlError> IsUpdateNecessary(string workingDirectory);

        Result<Nothing, VersionControlError> DeleteBranch(string workingDirectory, IGitBranch branch);

        Result<Nothing, VersionControlError> Reset(string workingDirectory);

        Result<Nothing, VersionControlError> DeleteExtraBranches(string workingDirectory, IWorkingGitBranch exceptBranch);

        Result<GitLocalCheckoutDetails, VersionControlError> GetLocalCheckout(string projectFilePath, bool isSprintrProject);

        Result<GitLocalCheckoutDetails, VersionControlError> GetLocalCheckoutForRebase(string projectFilePath, bool isSprintrProject);

        Result<IEnumerable<string>, VersionControlError> GetConflictingFiles(string workingDirectory);

        Result<IEnumerable<string>, VersionControlError> GetConflictingMprFiles(string workingDirectory);

        Result<bool, VersionControlError> NonPushedCommitsExist(string workingDirectory);

        /// <summary>
        /// Takes the project file path and a single commit hash. The bool inside the Result is a
        /// separate outcome from the error case.
        /// </summary>
        Result<bool, VersionControlError> CherryPick(string projectFilePath, string commitHash, GitSignature signature, IGitRepositoryService gitRepositoryService);

        Result<IEnumerable<RevTag>, VersionControlError> GetTags(string workingDirectory, IGitRepositoryService gitRepositoryService);

        /// <summary>
        /// These three members take a versioned file's own path instead of a working directory.
        /// </summary>
        Result<VersionedFileInfo, VersionControlError> GetFileInfo(string filePath);

        Result<Nothing, VersionControlError> WriteBaseFile(string versionedFilePath, string destinationPath);

        Result<bool, VersionControlError> HasChangesByFilePath(string filePath);

        Result<Nothing, VersionControlError> Stage(string workingDirectory, string path);

        Result<GitRepositoryStatus, VersionControlError> GetRepositoryStatus(string workingDirectory);

        Result<bool, VersionControlError> IsMainBranch(string workingDirectory, IGitBranch branch);
    }
}
