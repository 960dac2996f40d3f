/*
 * Extends the fallback provider with repository operations and reports failures as
 * VersionControlError rather than the client's GitCommandLineClientError. Many members mirror
 * IGitCommandLineClient but with a different parameter shape. Merge takes a branch name and puts
 * the signature last, while Push and Clean put the working directory first. IsBranchTracking takes
 * an IGitBranch instead of a canonical name, and WorktreeList yields strings rather than Worktree
 * objects. GetBranchHistory additionally needs an IGitRepositoryService.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Rebase;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Api.Services;
using System;
using System.Collections.Generic;
using HashRevision = Zenranix.Modeler.VersionControl.Api.Revision.HashRevision;
using Revision = Zenranix.Modeler.VersionControl.Api.Revision;

namespace Zenranix.Modeler.VersionControl.Git.Services.Repository
{
    internal interface IGitCliRepositoryProvider : IGitRepositoryFallbackProvider
    {
        Result<Nothing, VersionControlError> ConvertToFullClone(string workingDirectory);
        Result<Nothing, VersionControlError> ConfigureLineEndingsSettings(string repository);
        Result<Nothing, VersionControlError> Clean(string workingDirectory, Uri remoteUri);
        /// <summary>
        /// Returns one string and takes no notes ref, unlike the client's ReadNotes, which needs
        /// notesRef and returns a list.
        /// </summary>
        Result<string, VersionControlError> ReadObjectNotes(string workingDirectory, string objectSha);
        Result<Nothing, VersionControlError> SilentPull(string workingDirectory, Uri remoteUri);
        /// <summary>
        /// Scoped to a single objectSha and the given remoteUri.
        /// </summary>
        Result<Nothing, VersionControlError> PullObjectBlobs(string workingDirectory, string objectSha, Uri remoteUri);
        Result<Nothing, VersionControlError> Commit(string workingDirectory, GitSignature signature, string commitMessage, SignatureMode signatureMode);
        Result<Nothing, VersionControlError> AddNotes(string workingDirectory, Api.GitSignature signature, string refNotes, string message);
        Result<Nothing, VersionControlError> Rebase(string workingDirectory, GitSignature signature, RebaseOption option);
        Result<Nothing, VersionControlError> Push(string workingDirectory, string remoteName, string remotePushUrl, IReadOnlyList<string> refSpec);
        Result<GitMergeStatus, VersionControlError> Merge(string workingDirectory, string branchName, GitFastForwardStrategy strategy, GitSignature signature);
        Result<Nothing, VersionControlError> MergeAbort(string workingDirectory);
        Result<Nothing, VersionControlError> CherryPickAbort(string workingDirectory);
        Result<Nothing, VersionControlError> RevertAbort(string workingDirectory);
        /// <summary>
        /// A params array as in the client's MergeBase, so callers may pass any number of commits.
        /// </summary>
        Result<string, VersionControlError> GetMergeBase(string workingDirectory, params string[] commits);
        Result<Nothing, VersionControlError> Checkout(string workingDirectory, string treeish, string fileOrFolderPath);
        Result<Nothing, VersionControlError> Restore(string workingDirectory, string commitishOrBranchSpec, string fileOrFolderPath);

        Result<Nothing, VersionControlError> RemoveFile(string workingDirectory, string fileOrFolderPath);
        /// <summary>
        /// noCheckout defaults to false.
        /// </summary>
        Result<Nothing, VersionControlError> WorktreeAdd(string workingDirectory, string path, string sha, bool noCheckout = false);
        Result<Nothing, VersionControlError> WorktreeRemove(string workingDirectory, string path);
        Result<IList<string>, VersionControlError> WorktreeList(string workingDirectory);
        /// <summary>
        /// Takes only the working directory, while the client's ReFetch also needs a url.
        /// </summary>
        Result<Nothing, VersionControlError> ReFetch(string workingDirectory);

        /// <summary>
        /// Same bounds as the client's GetBranchHistory, plus an IGitRepositoryService that the
        /// client form does not take.
        /// </summary>
        Result<BranchHistoryResult, VersionControlError> GetBranchHistory(string workingDirectory, IGitBranch branch, Option<HashRevision> startRevision, Option<HashRevision> endRevision, Option<int> maxCommits, HashSet<Guid> unitIds, IGitRepositoryService gitRepositoryService);
        Result<Revision, VersionControlError> GetHeadRevision(string workingDirectory);
        Result<bool, VersionControlError> IsBranchTracking(string workingDirectory, IGitBranch branch);
        Result<Nothing, VersionControlError> Add(string workingDirectory, string path);
        /// <summary>
        /// The only member returning a bare bool, with no parameters and no Result; the public
        /// modifier is redundant on an interface member.
        /// </summary>
        public bool IsMprV2MergeDriverSupported();
        Result<GitRevertStatus, VersionControlError> RevertCommit(string workingDirectory, string commitSha);
    }
}
