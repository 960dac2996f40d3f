/*
 * Routes repository operations to one of two providers, gitCliProvider and libGit2Provider, and
 * uses gitRemoteConnector and gitBranchFactory to query remotes without a working directory. Most
 * public methods run Validate checks on their arguments and then hand off to a single provider. A
 * few operations try one provider and retry on the other through CallWithFallback when the first
 * returns an error. Several calls pass this service into the provider so it can call back into the
 * service. Failures travel back as Result error values. ListRemoteBranches is the one method that
 * catches exceptions and turns them into errors.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;
using Zenranix.Modeler.VersionControl.Api.Rebase;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api.Services;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.VersionControl.Git.Branches;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Git.Services.Repository
{
    /// <summary>
    /// Every field is readonly and assigned once in the constructor, so the service keeps no
    /// mutable state between calls. Outcomes depend only on the providers, the current options and
    /// the repository on disk.
    /// </summary>
    [Service]
    internal class GitRepositoryService : IGitRepositoryService
    {
        /// <summary>
        /// Read only by the Providers property, and read again on every call there. A change to the
        /// LibGit2 option therefore affects the next fallback call without rebuilding the service.
        /// </summary>
        private readonly IOptionProvider optionProvider;
        /// <summary>
        /// Receives most history-changing and working-tree commands (merge, rebase, revert,
        /// restore, worktrees, notes). It is also tried first in Checkout, Fetch and Push.
        /// </summary>
        private readonly IGitCliRepositoryProvider gitCliProvider;
        /// <summary>
        /// Serves most queries, config access, branch, tag and rebase-state work. It also acts as
        /// the retry target when gitCliProvider fails in Checkout, Fetch and Push.
        /// </summary>
        private readonly ILibGit2RepositoryProvider libGit2Provider;
        /// <summary>
        /// Used only by CheckRemoteRepositoryIsEmpty and ListRemoteBranches. It lists references
        /// and the default branch straight from a remote URL.
        /// </summary>
        private readonly IGitRemoteConnector gitRemoteConnector;
        /// <summary>
        /// Turns reference names into remote branch objects. It is used when reporting the outcome
        /// of remote queries.
        /// </summary>
        private readonly IGitBranchFactory gitBranchFactory;

        /// <summary>
        /// Only stores the collaborators and makes no calls, so constructing the service never
        /// touches a repository.
        /// </summary>
        public GitRepositoryService(
            IOptionProvider optionProvider,
            IGitCliRepositoryProvider gitCliRepositoryProvider,
            ILibGit2RepositoryProvider libGit2RepositoryProvider,
            IGitRemoteConnector gitRemoteConnector,
            IGitBranchFactory gitBranchFactory)
        {
            this.optionProvider = optionProvider;
            this.gitCliProvider = gitCliRepositoryProvider;
            this.libGit2Provider = libGit2RepositoryProvider;
            this.gitRemoteConnector = gitRemoteConnector;
            this.gitBranchFactory = gitBranchFactory;
        }

        public Result<IList<FileChange>, VersionControlError> GetChangesOnDisk(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // This is the only caller of the single-argument CallWithFallback, so this is the only
            // operation whose provider order follows the LibGit2 option.
            return CallWithFallback(provider => provider.GetChangesOnDisk(workingDirectory));
        }

        /// <summary>
        /// This overload goes to libGit2Provider and returns the new Revision. It requires revision
        /// metadata to be attached.
        /// </summary>
        public Result<Revision, VersionControlError> Commit(
            string workingDirectory,
            GitSignature signature,
            string commitMessage,
            IRevisionMetadata revisionMetadata)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(commitMessage, nameof(commitMessage));
            Validate.ArgumentNotNull(signature, nameof(signature));
            Validate.ArgumentNotNull(revisionMetadata, nameof(revisionMetadata));
            return libGit2Provider.Commit(workingDirectory, signature, commitMessage, revisionMetadata);
        }

        /// <summary>
        /// This overload takes a SignatureMode instead of metadata, goes to gitCliProvider, and
        /// returns no revision. Callers that need the new revision must use the metadata overload.
        /// </summary>
        public Result<Nothing, VersionControlError> Commit(string workingDirectory, GitSignature signature, string commitMessage, SignatureMode signatureMode)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(commitMessage, nameof(commitMessage));
            Validate.ArgumentNotNull(signature, nameof(signature));
            return gitCliProvider.Commit(workingDirectory, signature, commitMessage, signatureMode);
        }

        /// <summary>
        /// Only checks that a folder named .git exists under the directory, with no further
        /// inspection. For example, "/work/app" is tested as "/work/app/.git". A missing folder
        /// gives an error naming that combined path.
        /// </summary>
        public Result<Nothing, VersionControlError> IsGitRepository(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            var repoLocation = Path.Combine(workingDirectory, ".git");
            return !Directory.Exists(repoLocation) ? NewResult.Error(new VersionControlError($"Invalid repository path '{repoLocation}'")) : NewResult.Ok();
        }

        public Result<GitRepositoryCloneType, VersionControlError> GetRepositoryCloneType(string workingDirectory)
        {
            // Has no Validate calls of its own; GetConfigValueOrDefault validates the directory
            // and key. The OrDefault form is used so that an unset filter can be handled below as
            // a full clone rather than an error.
            var filterConfig = GetConfigValueOrDefault<string>(workingDirectory, "remote.origin.partialclonefilter");
            if (!filterConfig.IsOk)
            {
                return NewResult.Error(filterConfig.ErrorValue);
            }
            var filter = filterConfig.OkValue;
            if (string.IsNullOrEmpty(filter))
            {
                return NewResult.Ok(GitRepositoryCloneType.Full);
            }
            // Uses an ordinal substring test. "blob:none" yields Blobless, while "blob:limit=1k"
            // or "tree:0" yield Full. Only a blobless filter is reported as a partial clone here.
            return NewResult.Ok(filter.Contains("blob:none") ? GitRepositoryCloneType.Blobless : GitRepositoryCloneType.Full);
        }

        public Result<Nothing, VersionControlError> ConfigureLineEndingsSettings(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Passed straight to gitCliProvider after the directory check.
            return gitCliProvider.ConfigureLineEndingsSettings(workingDirectory);
        }

        /// <summary>
        /// Reads a key from the repository at workingDirectory. The overloads without a directory
        /// read without naming a repository.
        /// </summary>
        public Result<T, VersionControlError> GetConfigValue<T>(string workingDirectory, string key)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(key, nameof(key));
            return libGit2Provider.GetConfigValue<T>(workingDirectory, key);
        }

        /// <summary>
        /// Same routing as GetConfigValue. What differs is how libGit2Provider treats a missing
        /// key, which GetRepositoryCloneType depends on.
        /// </summary>
        public Result<T, VersionControlError> GetConfigValueOrDefault<T>(string workingDirectory, string key)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(key, nameof(key));
            return libGit2Provider.GetConfigValueOrDefault<T>(workingDirectory, key);
        }

        /// <summary>
        /// Directory-free overload. Only the key is validated.
        /// </summary>
        public Result<T, VersionControlError> GetConfigValue<T>(string key)
        {
            Validate.StringArgument(key, nameof(key));
            return libGit2Provider.GetConfigValue<T>(key);
        }

        public Result<T, VersionControlError> GetConfigValueOrDefault<T>(string key)
        {
            Validate.StringArgument(key, nameof(key));
            return libGit2Provider.GetConfigValueOrDefault<T>(key);
        }

        /// <summary>
        /// Writes through libGit2Provider. The value type T is passed through unchanged, so the
        /// provider decides how to store it.
        /// </summary>
        public Result<Nothing, VersionControlError> SetConfigValue<T>(string workingDirectory, string key, T value)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(key, nameof(key));
            return libGit2Provider.SetConfigValue(workingDirectory, key, value);
        }

        /// <summary>
        /// Directory-free counterpart of the setter above, validating only the key.
        /// </summary>
        public Result<Nothing, VersionControlError> SetConfigValue<T>(string key, T value)
        {
            Validate.StringArgument(key, nameof(key));
            return libGit2Provider.SetConfigValue(key, value);
        }

        public Result<Nothing, VersionControlError> UnsetConfigValue(string workingDirectory, string key)
        {
            // Runs no Validate checks, so empty or null arguments reach libGit2Provider as given.
            return libGit2Provider.UnsetConfigValue(workingDirectory, key);
        }

        public Result<GitCheckoutResult, VersionControlError> Checkout(string workingDirectory, string branchSpec)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(branchSpec, nameof(branchSpec));
            // Always tries gitCliProvider first and libGit2Provider second, whatever the LibGit2
            // option says. If both fail, the second provider's error is wrapped as a "checkout"
            // failure.
            if (CallWithFallback(gitCliProvider, libGit2Provider, f => f.Checkout(workingDirectory, branchSpec)).IsError(out VersionControlError error))
            {
                return error.AsResultOf("checkout");
            }
            // The branch is read after the checkout has succeeded. If this lookup fails, the
            // checkout still counts as successful and the result carries no branch.
            if (libGit2Provider.GetCurrentBranch(workingDirectory).IsOk(out IWorkingGitBranch branch))
            {
                return NewResult.Ok(new GitCheckoutResult(branch));
            }
            return NewResult.Ok(new GitCheckoutResult());
        }

        /// <summary>
        /// Checks out a single path from a tree-ish. This overload uses gitCliProvider only, with
        /// no fallback.
        /// </summary>
        public Result<GitCheckoutResult, VersionControlError> Checkout(string workingDirectory, string treeish, string fileOrFolderPath)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(treeish, nameof(treeish));
            // A blank or whitespace-only path means a full checkout, so treeish is then treated as
            // a branch spec by the two-argument overload.
            if (string.IsNullOrWhiteSpace(fileOrFolderPath))
            {
                return Checkout(workingDirectory, treeish);
            }
            if (gitCliProvider.Checkout(workingDirectory, treeish, fileOrFolderPath).IsError(out VersionControlError error))
            {
                return error.AsResultOf("checkout");
            }
            if (libGit2Provider.GetCurrentBranch(workingDirectory).IsOk(out IWorkingGitBranch branch))
            {
                return NewResult.Ok(new GitCheckoutResult(branch));
            }
            return NewResult.Ok(new GitCheckoutResult());
        }

        /// <summary>
        /// All three arguments must pass validation. Provider errors are wrapped as a "restore"
        /// failure, and success carries no data.
        /// </summary>
        public Result<Nothing, VersionControlError> Restore(string workingDirectory, string commitishOrBranchSpec, string fileOrFolderPath)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(commitishOrBranchSpec, nameof(commitishOrBranchSpec));
            Validate.StringArgument(fileOrFolderPath, nameof(fileOrFolderPath));
            if (gitCliProvider.Restore(workingDirectory, commitishOrBranchSpec, fileOrFolderPath).IsError(out VersionControlError error))
            {
                return error.AsResultOf("restore");
            }
            return NewResult.Ok();
        }

        public Result<Nothing, VersionControlError> RemoveFile(string workingDirectory, string fileOrFolderPath)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(fileOrFolderPath, nameof(fileOrFolderPath));
            if (gitCliProvider.RemoveFile(workingDirectory, fileOrFolderPath).IsError(out VersionControlError error))
            {
                // nameof gives the literal "RemoveFile" as the operation label, unlike the
                // lowercase labels used by Checkout and Restore.
                return error.AsResultOf(nameof(RemoveFile));
            }
            return NewResult.Ok();
        }

        /// <summary>
        /// Also used by Push to find the branch whose tracking state is checked.
        /// </summary>
        public Result<IWorkingGitBranch, VersionControlError> GetCurrentBranch(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            return libGit2Provider.GetCurrentBranch(workingDirectory);
        }

        /// <summary>
        /// Runs four steps in a fixed order: save unpublished notes, read remote details, fetch,
        /// then restore the saved notes. Saving comes first so the notes captured before the fetch
        /// can be written back after it. Each step returns at its first error, wrapped by ErrorFrom
        /// with the step name.
        /// </summary>
        public Result<Nothing, VersionControlError> Fetch(string workingDirectory, GitSignature signature, bool isAutoFetch = false)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // ReadObjectNotes is passed as a method group, so libGit2Provider reads note contents
            // back through gitCliProvider while saving.
            var notes = libGit2Provider.SaveUnpublishedNotes(workingDirectory, ReadObjectNotes);
            if (notes.IsError(out VersionControlError error))
            {
                return ErrorFrom(error, "save commit notes");
            }
            var remoteDetails = libGit2Provider.ExtractRemoteDetails(workingDirectory);
            if (remoteDetails.IsError(out error))
            {
                return ErrorFrom(error, "extract remote details");
            }
            (var remoteName, var remoteUri, var refSpecs) = remoteDetails.OkValue;
            // Explicit order: gitCliProvider first, then libGit2Provider only on error. The URI is
            // passed as its string form, and isAutoFetch is forwarded unchanged to both attempts.
            if (CallWithFallback(
                gitCliProvider,
                libGit2Provider,
                f => f.Fetch(workingDirectory, remoteName, remoteUri.ToString(), refSpecs, isAutoFetch)).IsError(out error))
            {
                return ErrorFrom(error, "fetch remote changes");
            }
            // Restoring uses the caller's signature, which is why Fetch takes one even though
            // fetching itself does not.
            var restoreResult = libGit2Provider.RestoreUnpublishedNotes(workingDirectory, signature, notes.OkValue);
            if (restoreResult.IsError(out error))
            {
                return ErrorFrom(error, "restore commit notes");
            }
            return NewResult.Ok();
        }

        public Result<Nothing, VersionControlError> ReFetch(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Handled only by gitCliProvider, without the notes handling or fallback that Fetch
            // performs.
            return gitCliProvider.ReFetch(workingDirectory);
        }

        public Result<IList<ITrackingGitBranch>, VersionControlError> GetTrackingBranches(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            return libGit2Provider.GetTrackingBranches(workingDirectory);
        }

        /// <summary>
        /// A null or empty directory is not validated. It returns zero inbound and zero outbound
        /// commits as a successful result, so callers with no repository open get (0, 0) instead of
        /// an error.
        /// </summary>
        public Result<(int inboundCommits, int outboundCommits), VersionControlError> GetCommitCounters(string workingDirectory)
        {
            if (string.IsNullOrEmpty(workingDirectory))
            {
                return NewResult.Ok((0, 0));
            }
            return libGit2Provider.GetCommitCounters(workingDirectory);
        }

        /// <summary>
        /// Asks about the current branch through libGit2Provider. IsBranchTracking, by contrast,
        /// takes an explicit branch and goes to gitCliProvider.
        /// </summary>
        public Result<bool, VersionControlError> IsCurrentBranchTracking(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            return libGit2Provider.IsCurrentBranchTracking(workingDirectory);
        }

        /// <summary>
        /// Branch name and the new URI are both required. The rewrite itself is left to
        /// libGit2Provider.
        /// </summary>
        public Result<Nothing, VersionControlError> RewriteRemoteUri(string workingDirectory, string branchName, Uri remoteUri)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(branchName, nameof(branchName));
            Validate.ArgumentNotNull(remoteUri, nameof(remoteUri));
            return libGit2Provider.RewriteRemoteUri(workingDirectory, branchName, remoteUri);
        }

        /// <summary>
        /// Handled by gitCliProvider. It is the step that would move a repository reported as
        /// Blobless by GetRepositoryCloneType toward a full clone.
        /// </summary>
        public Result<Nothing, VersionControlError> ConvertToFullClone(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            return gitCliProvider.ConvertToFullClone(workingDirectory);
        }

        public Result<GitRepositorySynchronizationStatus, VersionControlError> CheckRepositoryStatus(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Delegated directly. The result type describes synchronization with the remote, not
            // working-tree changes.
            return libGit2Provider.CheckRepositoryStatus(workingDirectory);
        }

        public Result<Nothing, VersionControlError> Clean(string workingDirectory, Uri remoteUri)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.ArgumentNotNull(remoteUri, nameof(remoteUri));
            // The remote URI is required even though only a working directory is cleaned; both are
            // forwarded to gitCliProvider.
            return gitCliProvider.Clean(workingDirectory, remoteUri);
        }

        /// <summary>
        /// Besides being public, this method is the note reader handed to libGit2Provider during
        /// Fetch.
        /// </summary>
        public Result<string, VersionControlError> ReadObjectNotes(string workingDirectory, string objectSha)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(objectSha, nameof(objectSha));
            return gitCliProvider.ReadObjectNotes(workingDirectory, objectSha);
        }
        /// <summary>
        /// Forwarded to gitCliProvider with the given remote URI rather than the configured remote
        /// details that Fetch reads.
        /// </summary>
        public Result<Nothing, VersionControlError> SilentPull(string workingDirectory, Uri remoteUri)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.ArgumentNotNull(remoteUri, nameof(remoteUri));
            return gitCliProvider.SilentPull(workingDirectory, remoteUri);
        }

        /// <summary>
        /// Takes one object SHA and the remote URI. It pairs with blobless clones, where blob
        /// contents may need fetching on demand.
        /// </summary>
        public Result<Nothing, VersionControlError> PullObjectBlobs(string workingDirectory, string objectSha, Uri remoteUri)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(objectSha, nameof(objectSha));
            Validate.ArgumentNotNull(remoteUri, nameof(remoteUri));
            return gitCliProvider.PullObjectBlobs(workingDirectory, objectSha, remoteUri);
        }

        /// <summary>
        /// Takes the project file path, not the repository directory, and lets libGit2Provider
        /// locate the repository.
        /// </summary>
        public Result<MprConflictInfo, VersionControlError> GetMprConflicts(string projectFilePath)
        {
            Validate.StringArgument(projectFilePath, nameof(projectFilePath));
            return libGit2Provider.GetMprConflicts(projectFilePath);
        }

        public Result<MergeSpecificFilePaths, VersionControlError> SaveConflictingMprs(string projectFilePath, bool overwriteIfExist = false)
        {
            Validate.StringArgument(projectFilePath, nameof(projectFilePath));
            // Passes this service so the provider can call back into it. The flag controls whether
            // existing saved copies are replaced.
            return libGit2Provider.SaveConflictingMprs(projectFilePath, this, overwriteIfExist);
        }

        /// <summary>
        /// Base, mine and theirs tree-ishes are each validated. mprFileName is forwarded without a
        /// Validate call.
        /// </summary>
        public Result<MergeSpecificFilePaths, VersionControlError> SaveMprsFor(string workingDirectory, string mprFileName, string baseTreeish, string mineTreeish, string theirsTreeish)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(baseTreeish, nameof(baseTreeish));
            Validate.StringArgument(mineTreeish, nameof(mineTreeish));
            Validate.StringArgument(theirsTreeish, nameof(theirsTreeish));
            return libGit2Provider.SaveMprsFor(workingDirectory, mprFileName, baseTreeish, mineTreeish, theirsTreeish, this);
        }

        /// <summary>
        /// Validation reads properties of state directly. A null state therefore fails at the first
        /// property access with a NullReferenceException, not through Validate.
        /// </summary>
        public Result<Nothing, VersionControlError> UpdateRebaseState(IRebaseState state)
        {
            Validate.StringArgument(state.ProjectDirectory, nameof(state.ProjectDirectory));
            Validate.StringArgument(state.ProjectFilePath, nameof(state.ProjectFilePath));
            return libGit2Provider.UpdateRebaseState(state);
        }

        public Result<IRebaseState, VersionControlError> GetRebaseState(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Returns the full rebase state. GetShortRebaseState below returns the reduced form
            // from the same provider.
            return libGit2Provider.GetRebaseState(workingDirectory);
        }

        public Result<IShortRebaseState, VersionControlError> GetShortRebaseState(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            return libGit2Provider.GetShortRebaseState(workingDirectory);
        }

        public Result<Nothing, VersionControlError> MarkConflictAsResolved(string workingDirectory, string relativePath, bool removeConflictCacheDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(relativePath, nameof(relativePath));
            // The service itself is passed first so the provider can call back into it. The flag
            // decides whether the per-conflict cache folder is removed as well.
            return libGit2Provider.MarkConflictAsResolved(this, workingDirectory, relativePath, removeConflictCacheDirectory);
        }

        public Result<Nothing, VersionControlError> AddObjectNotes(string workingDirectory, GitSignature signature, string refNotes, string message)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Only the directory is validated. The signature, notes ref and message go to the
            // provider's AddNotes unchecked.
            return gitCliProvider.AddNotes(workingDirectory, signature, refNotes, message);
        }

        public Result<bool, VersionControlError> IsProjectFileConflicted(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Asks only about the project file. IsIndexHasConflicts reports conflicts anywhere in
            // the index.
            return libGit2Provider.IsProjectFileConflicted(workingDirectory);
        }

        public Result<Nothing, VersionControlError> Rebase(string workingDirectory, GitSignature signature, RebaseOption option)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Rebase goes to gitCliProvider, while rebase state is read and written through
            // libGit2Provider.
            return gitCliProvider.Rebase(workingDirectory, signature, option);
        }

        public Result<bool, VersionControlError> LocalBranchExists(string workingDirectory, string branchName)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(branchName, nameof(branchName));
            // Returns false as a normal value when the branch is absent; an error value means the
            // lookup itself failed.
            return libGit2Provider.LocalBranchExists(workingDirectory, branchName);
        }

        public Result<Nothing, VersionControlError> DeleteTag(string workingDirectory, string tagName)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(tagName, nameof(tagName));
            return libGit2Provider.DeleteTag(workingDirectory, tagName);
        }

        /// <summary>
        /// Tags a given revision hash. Signature and annotation are passed on without checks.
        /// </summary>
        public Result<Nothing, VersionControlError> CreateTag(string workingDirectory, GitSignature signature, string revisionHash, string tagName, string tagAnnotation)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(revisionHash, nameof(revisionHash));
            Validate.StringArgument(tagName, nameof(tagName));
            return libGit2Provider.CreateTag(workingDirectory, signature, revisionHash, tagName, tagAnnotation);
        }

        public Result<IWorkingGitBranch, VersionControlError> CreateBranch(string workingDirectory, string branchName, string revision)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(branchName, nameof(branchName));
            Validate.StringArgument(revision, nameof(revision));
            // The provider's result is unpacked and rebuilt. An error is passed on unchanged and
            // success returns the created branch.
            Result<IWorkingGitBranch, VersionControlError> createResult = libGit2Provider.CreateBranch(workingDirectory, branchName, revision);
            if (createResult.IsError(out VersionControlError error))
            {
                return NewResult.Error(error);
            }
            return NewResult.Ok(createResult.OkValue);
        }

        public Result<Nothing, VersionControlError> RemoveLocalBranch(string workingDirectory, IWorkingGitBranch branch)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.ArgumentNotNull(branch, nameof(branch));
            // Takes a working-branch object. DeleteBranch further down accepts any IGitBranch.
            return libGit2Provider.RemoveLocalBranch(workingDirectory, branch);
        }

        public Result<GitMergeStatus, VersionControlError> Merge(string workingDirectory, string branchName, GitSignature signature, GitFastForwardStrategy fastForwardStrategy)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(branchName, nameof(branchName));
            // The provider expects the fast-forward strategy before the signature, the reverse of
            // this method's parameter order.
            return gitCliProvider.Merge(workingDirectory, branchName, fastForwardStrategy, signature);
        }

        public Result<Nothing, VersionControlError> RevertAbort(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Revert, cherry-pick and merge aborts all go to gitCliProvider with only the
            // directory checked.
            return gitCliProvider.RevertAbort(workingDirectory);
        }

        public Result<Nothing, VersionControlError> CherryPickAbort(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            return gitCliProvider.CherryPickAbort(workingDirectory);
        }

        public Result<Nothing, VersionControlError> MergeAbort(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            return gitCliProvider.MergeAbort(workingDirectory);
        }

        public Result<string, VersionControlError> GetHeadTrackedBranchName(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Name and SHA of the branch HEAD tracks come from two separate provider calls. They
            // are read independently, not as one snapshot.
            return libGit2Provider.GetHeadTrackedBranchName(workingDirectory);
        }

        public Result<string, VersionControlError> GetHeadTrackedBranchSha(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            return libGit2Provider.GetHeadTrackedBranchSha(workingDirectory);
        }

        public Result<string, VersionControlError> MakeDirectoryVersioned(string workingDirectory, string branchName, string remoteUrl)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(branchName, nameof(branchName));
            Validate.StringArgument(remoteUrl, nameof(remoteUrl));
            // All three arguments are required. The returned string comes from the provider
            // unchanged.
            return libGit2Provider.MakeDirectoryVersioned(workingDirectory, branchName, remoteUrl);
        }

        public Result<bool, VersionControlError> IsIndexHasConflicts(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Looks at the whole index, in contrast to IsProjectFileConflicted.
            return libGit2Provider.IsIndexHasConflicts(workingDirectory);
        }

        public Result<bool, VersionControlError> IsUpdateNecessary(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Delegated directly to libGit2Provider after the directory check.
            return libGit2Provider.IsUpdateNecessary(workingDirectory);
        }

        public Result<Nothing, VersionControlError> DeleteBranch(string workingDirectory, IGitBranch branch)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.ArgumentNotNull(branch, nameof(branch));
            // Accepts any IGitBranch, unlike RemoveLocalBranch, which requires a working branch.
            return libGit2Provider.DeleteBranch(workingDirectory, branch);
        }

        public Result<GitRevertStatus, VersionControlError> RevertCommit(string workingDirectory, string commitSha)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(commitSha, nameof(commitSha));
            // Reverting goes to gitCliProvider and reports a revert status rather than a new
            // revision.
            return gitCliProvider.RevertCommit(workingDirectory, commitSha);
        }

        public Result<Nothing, VersionControlError> DeleteExtraBranches(string workingDirectory, IWorkingGitBranch exceptBranch)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.ArgumentNotNull(exceptBranch, nameof(exceptBranch));
            // The given branch is the one kept; the provider removes the others.
            return libGit2Provider.DeleteExtraBranches(workingDirectory, exceptBranch);
        }

        public Result<GitLocalCheckoutDetails, VersionControlError> GetLocalCheckout(string projectFilePath, bool isSprintrProject)
        {
            Validate.StringArgument(projectFilePath, nameof(projectFilePath));
            // Works from the project file path. The flag is forwarded so the provider can handle
            // that project type.
            return libGit2Provider.GetLocalCheckout(projectFilePath, isSprintrProject);
        }

        public Result<GitLocalCheckoutDetails, VersionControlError> GetLocalCheckoutForRebase(string projectFilePath, bool isSprintrProject)
        {
            Validate.StringArgument(projectFilePath, nameof(projectFilePath));
            // Same inputs as GetLocalCheckout, but asks for the details needed during a rebase.
            return libGit2Provider.GetLocalCheckoutForRebase(projectFilePath, isSprintrProject);
        }

        public Result<IEnumerable<string>, VersionControlError> GetConflictingFiles(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // All conflicting files; GetConflictingMprFiles below narrows to one kind of file.
            return libGit2Provider.GetConflictingFiles(workingDirectory);
        }

        public Result<IEnumerable<string>, VersionControlError> GetConflictingMprFiles(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            return libGit2Provider.GetConflictingMprFiles(workingDirectory);
        }

        public Result<bool, VersionControlError> NonPushedCommitsExist(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Returned as a plain boolean; errors mean the check could not run.
            return libGit2Provider.NonPushedCommitsExist(workingDirectory);
        }

        public Result<bool, VersionControlError> CherryPick(string projectFilePath, string commitHash, GitSignature signature)
        {
            Validate.StringArgument(projectFilePath, nameof(projectFilePath));
            Validate.StringArgument(commitHash, nameof(commitHash));
            Validate.ArgumentNotNull(signature, nameof(signature));
            // Takes the project file path and passes this service along so the provider can call
            // back into it during the pick.
            return libGit2Provider.CherryPick(projectFilePath, commitHash, signature, this);
        }

        public Result<IEnumerable<RevTag>, VersionControlError> GetTags(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Passes the service so the provider can use its other operations while building the
            // tag list.
            return libGit2Provider.GetTags(workingDirectory, this);
        }

        public Result<Nothing, VersionControlError> Reset(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Forwarded directly to libGit2Provider; no mode or target is chosen here.
            return libGit2Provider.Reset(workingDirectory);
        }

        public Result<VersionedFileInfo, VersionControlError> GetFileInfo(string filePath)
        {
            Validate.StringArgument(filePath, nameof(filePath));
            // Takes a single file path instead of a working directory, as do WriteBaseFile and
            // HasChangesByFilePath below.
            return libGit2Provider.GetFileInfo(filePath);
        }

        public Result<BranchHistoryResult, VersionControlError> GetBranchHistory(string workingDirectory, IGitBranch branch, Option<Revision.HashRevision> startRevision, Option<Revision.HashRevision> endRevision, Option<int> maxCommits, HashSet<Guid> unitIds)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.ArgumentNotNull(branch, nameof(branch));
            // The start, end and count limits are Option values, so each may be absent. The unit
            // id set and this service go to gitCliProvider with them.
            return gitCliProvider.GetBranchHistory(workingDirectory, branch, startRevision, endRevision, maxCommits, unitIds, this);
        }

        public Result<Nothing, VersionControlError> WriteBaseFile(string versionedFilePath, string destinationPath)
        {
            Validate.StringArgument(versionedFilePath, nameof(versionedFilePath));
            Validate.StringArgument(destinationPath, nameof(destinationPath));
            // Both the versioned source and the destination must be non-empty.
            return libGit2Provider.WriteBaseFile(versionedFilePath, destinationPath);
        }

        public Result<bool, VersionControlError> HasChangesByFilePath(string filePath)
        {
            Validate.StringArgument(filePath, nameof(filePath));
            // Asks whether one file has changes, using only its path.
            return libGit2Provider.HasChangesByFilePath(filePath);
        }

        public Result<string, VersionControlError> GetMergeBase(string workingDirectory, params string[] commits)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // The commits array is not validated. Calling with no commits forwards an empty array.
            return gitCliProvider.GetMergeBase(workingDirectory, commits);
        }

        public Result<Nothing, VersionControlError> Stage(string workingDirectory, string path)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(path, nameof(path));
            // Staging goes through libGit2Provider. AddFileToIndex does the same kind of work
            // through gitCliProvider.
            return libGit2Provider.Stage(workingDirectory, path);
        }

        public Result<GitRepositoryStatus, VersionControlError> GetRepositoryStatus(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // Reports working-tree status, as distinct from CheckRepositoryStatus's
            // synchronization status.
            return libGit2Provider.GetRepositoryStatus(workingDirectory);
        }

        public Result<CheckRemoteRepositoryEmptyResult, VersionControlError> CheckRemoteRepositoryIsEmpty(CheckRemoteRepositoryEmptyRequest request)
        {
            Validate.ArgumentNotNull(request, nameof(request));
            // The URL is taken from the request's remote repository. No local repository is needed
            // for this check.
            string remoteUrl = request.RemoteRepository.RemoteUri.ToString();
            var refs = gitRemoteConnector.ListRemoteReferences(remoteUrl);
            if (refs.IsError(out VersionControlError error))
            {
                return NewResult.Error(error);
            }
            // If the remote has any reference, it is not treated as empty. A team server rejects
            // it outright. Otherwise the remote's default branch is returned with isEmpty
            // false.
            if (refs.OkValue.Any())
            {
                if (request.IsTeamServer)
                {
                    return NewResult.Error(new VersionControlError(Api.Properties.Resources.CheckRemoteRepositoryEmptyError));
                }
                // Reached only for a non-team-server remote with references. The default branch is
                // read so the caller can target it.
                var defaultBranchRef = gitRemoteConnector.GetRemoteDefaultBranch(remoteUrl);
                if (defaultBranchRef.IsError(out error))
                {
                    return NewResult.Error(error);
                }
                // The second argument marks the branch as the default one.
                var defaultBranchResult = gitBranchFactory.CreateRemoteBranch(defaultBranchRef.OkValue, true);
                if (defaultBranchResult.IsError(out error))
                {
                    // Branch creation failure is labelled with the reference that could not be
                    // turned into a branch.
                    return error.AsResultOf($"make a remote branch for {defaultBranchRef.OkValue}");
                }
                return NewResult.Ok(new CheckRemoteRepositoryEmptyResult(defaultBranchResult.OkValue, false));
            }

            // For an empty remote there is no default branch to read, so the caller's requested
            // branch is used and still marked as default.
            var result = gitBranchFactory.CreateRemoteBranch(request.Branch.CanonicalName, true);
            if (result.IsError(out error))
            {
                return error.AsResultOf($"make a remote branch for {request.Branch.CanonicalName}");
            }
            return NewResult.Ok(new CheckRemoteRepositoryEmptyResult(result.OkValue, isEmpty: true));
        }

        /// <summary>
        /// Lists remote branches straight from a URL. An empty remote returns an empty list without
        /// asking for its default branch.
        /// </summary>
        public Result<List<IRemoteGitBranch>, VersionControlError> ListRemoteBranches(string remoteUrl)
        {
            Validate.StringArgument(remoteUrl, nameof(remoteUrl));
            var refs = gitRemoteConnector.ListRemoteReferences(remoteUrl);
            if (refs.IsError(out VersionControlError error))
            {
                return NewResult.Error(error);
            }
            var references = refs.OkValue.ToList();
            if (!references.Any())
            {
                return NewResult.Ok(new List<IRemoteGitBranch>());
            }
            var defaultBranchRef = gitRemoteConnector.GetRemoteDefaultBranch(remoteUrl);
            if (defaultBranchRef.IsError(out error))
            {
                return NewResult.Error(error);
            }
            // Only branch heads are kept. With refs "refs/heads/main", "refs/heads/dev" and
            // "refs/tags/v1", the tag is dropped and two branches remain.
            List<Reference> remoteBranchRefs = references.FindAll(@ref => @ref.CanonicalName.StartsWith("refs/heads/"));
            // Any exception thrown inside the conversion, including the parse failure below,
            // aborts the whole list and becomes one error result. No partial list is returned.
            try
            {
                return NewResult.Ok(remoteBranchRefs.ConvertAll(@ref =>
                {
                    // Compared by exact string. If the default reference is "refs/heads/main",
                    // only the main branch gets isDefault true.
                    bool isDefault = @ref.CanonicalName == defaultBranchRef.OkValue;
                    if (!WorkingBranchRef.TryParse(@ref.CanonicalName, out var learRef))
                    {
                        throw new ArgumentException($"{@ref.CanonicalName} is not a remote branch reference");
                    }
                    // This overload takes the parsed reference and returns the branch directly.
                    // The string overload used in CheckRemoteRepositoryIsEmpty returns a Result
                    // instead.
                    return gitBranchFactory.CreateRemoteBranch(learRef, isDefault);
                }
                ));
            }
            catch (Exception e)
            {
                return NewResult.Error(new VersionControlError(e));
            }
        }

        public Result<Revision, VersionControlError> GetHeadRevision(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // HEAD revision is read through gitCliProvider, without fallback.
            return gitCliProvider.GetHeadRevision(workingDirectory);
        }

        public Result<bool, VersionControlError> IsBranchTracking(string workingDirectory, IGitBranch branch)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.ArgumentNotNull(branch, nameof(branch));
            // Push uses this call to confirm the current branch has an upstream before pushing.
            return gitCliProvider.IsBranchTracking(workingDirectory, branch);
        }

        public Result<Nothing, VersionControlError> AddFileToIndex(string workingDirectory, string path)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(path, nameof(path));
            // Adds to the index through gitCliProvider, unlike Stage, which uses libGit2Provider.
            return gitCliProvider.Add(workingDirectory, path);
        }

        /// <summary>
        /// Asks gitCliProvider whether its merge driver support is available; nothing is validated
        /// or wrapped.
        /// </summary>
        public bool IsMprV2MergeDriverSupported() => gitCliProvider.IsMprV2MergeDriverSupported();

        /// <summary>
        /// Finds the current branch, confirms it tracks a remote, builds refspecs, then pushes. If
        /// the branch has no upstream, it returns a NoRemoteTrackingBranchError before opening the
        /// repository.
        /// </summary>
        public Result<Nothing, VersionControlError> Push(string workingDirectory, Option<IReadOnlyList<string>> refSpec)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            var currentBranchResult = GetCurrentBranch(workingDirectory);
            if (currentBranchResult.IsError(out VersionControlError error))
            {
                return NewResult.Error(error);
            }
            var trackingResult = IsBranchTracking(workingDirectory, currentBranchResult.OkValue);
            if (trackingResult.IsError(out error))
            {
                return NewResult.Error(error);
            }
            if (!trackingResult.OkValue)
            {
                return NewResult.Error((VersionControlError)new NoRemoteTrackingBranchError("Failed to push to the repository. " + Api.Properties.Resources.NoRemoteTrackingBranchError));
            }
            // Opens a LibGit2Sharp repository directly to read remote and upstream names. The
            // using declaration disposes it when the method returns, after both push attempts.
            using var repo = new LibGit2Sharp.Repository(workingDirectory);
            Remote remote = repo.Network.Remotes[repo.Head.RemoteName];
            // An absent option falls back to two refspecs: HEAD to its upstream, and the notes ref
            // to itself. For local main tracking main on the remote, the first is
            // "refs/heads/main:refs/heads/main". A caller-supplied list replaces both, so the
            // notes ref is pushed only if it is included.
            IReadOnlyList<string> actualRefSpec = refSpec.ValueOrDefault() ?? new[]
                                   {
                                        string.Format("{0}:{1}", repo.Head.CanonicalName, repo.Head.UpstreamBranchCanonicalName),
                                        "refs/notes/mx_metadata:refs/notes/mx_metadata"
                                   };
            var cliResult = gitCliProvider.Push(workingDirectory, remote.Name, remote.PushUrl, actualRefSpec);
            // libGit2Provider is tried only after gitCliProvider fails. Its result, success or
            // error, replaces the first one.
            return cliResult.IsOk ? cliResult : libGit2Provider.Push(workingDirectory, remote, actualRefSpec);
        }

        /// <summary>
        /// When the LibGit2 option is specified, libGit2Provider is primary and gitCliProvider
        /// secondary; otherwise the order is reversed. Only the single-argument CallWithFallback
        /// reads this.
        /// </summary>
        private (IGitRepositoryFallbackProvider primaryProvider, IGitRepositoryFallbackProvider secondaryProvider) Providers
        {
            get
            {
                if (this.optionProvider.Options.IsOptionSpecified<LibGit2EnabledOptionDefinition>())
                {
                    return new ValueTuple<IGitRepositoryFallbackProvider, IGitRepositoryFallbackProvider>(libGit2Provider, gitCliProvider);
                }
                return new ValueTuple<IGitRepositoryFallbackProvider, IGitRepositoryFallbackProvider>(gitCliProvider, libGit2Provider);
            }
        }

        private Result<T, VersionControlError> CallWithFallback<T>(Func<IGitRepositoryFallbackProvider, Result<T, VersionControlError>> handle)
        {
            var (primaryProvider, secondaryProvider) = Providers;
            return CallWithFallback(primaryProvider, secondaryProvider, handle);
        }

        /// <summary>
        /// The second provider runs only when the first returns an error, and its result is
        /// returned even if it also fails, so the first error is lost. The handle may therefore run
        /// twice, once per provider.
        /// </summary>
        private Result<T, VersionControlError> CallWithFallback<T>(IGitRepositoryFallbackProvider primaryProvider, IGitRepositoryFallbackProvider secondaryProvider, Func<IGitRepositoryFallbackProvider, Result<T, VersionControlError>> handle)
        {
            Result<T, VersionControlError> result = handle(primaryProvider);
            if (result.IsError)
            {
                result = handle(secondaryProvider);
            }
            return result;
        }

        /// <summary>
        /// Builds a new error whose message is "Unable to " plus the operation and the original
        /// message. For example, "Unable to save commit notes. " followed by the provider's text.
        /// </summary>
        private ErrorResult<VersionControlError> ErrorFrom(VersionControlError originalError, string operation)
        {
            return NewResult.Error(new VersionControlError($"Unable to {operation}. {originalError.ErrorMessage}"));
        }

        public Result<Nothing, VersionControlError> WorktreeAdd(string workingDirectory, string path, string sha, bool noCheckout = false)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(path, nameof(path));
            // Path is validated but sha is not. noCheckout is forwarded to gitCliProvider.
            return gitCliProvider.WorktreeAdd(workingDirectory, path, sha, noCheckout);
        }

        public Result<IList<string>, VersionControlError> WorktreeList(string workingDirectory)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            // The listed paths are what WorktreeAddOrRewrite and WorktreeRemoveAllIn compare
            // against.
            return gitCliProvider.WorktreeList(workingDirectory);
        }

        public Result<Nothing, VersionControlError> WorktreeRemove(string workingDirectory, string path)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(path, nameof(path));
            // Removes one worktree by path through gitCliProvider.
            return gitCliProvider.WorktreeRemove(workingDirectory, path);
        }

        public Result<Nothing, VersionControlError> WorktreeAddOrRewrite(string workingDirectory, string path, string sha, bool noCheckout = false)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(path, nameof(path));
            Result<IList<string>, VersionControlError> list = WorktreeList(workingDirectory);
            if (list.IsError)
            {
                return NewResult.Error(list.ErrorValue);
            }
            // The && short-circuits, so removal runs only when a listed worktree matches path
            // under PathUtil.IsEqual. A failed removal returns before anything is added.
            if (list.OkValue.Any(worktreePath => PathUtil.IsEqual(path, worktreePath))
                && WorktreeRemove(workingDirectory, path).IsError(out VersionControlError error))
            {
                return NewResult.Error(error);
            }
            // Reached when no worktree matched or the old one was removed. It creates the worktree
            // at sha with the same noCheckout flag.
            return WorktreeAdd(workingDirectory, path, sha, noCheckout);
        }

        public Result<Nothing, VersionControlError> WorktreeRemoveAllIn(string workingDirectory, string folder)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));
            Validate.StringArgument(folder, nameof(folder));
            Result<IList<string>, VersionControlError> list = WorktreeList(workingDirectory);
            if (list.IsError)
            {
                return NewResult.Error(list.ErrorValue);
            }
            // Filters one list taken before any removal, keeping paths PathUtil.IsInRootPath
            // places under folder. With worktrees "/w/tmp/a", "/w/tmp/b" and "/w/other" and folder
            // "/w/tmp", the first two are removed.
            foreach (string path in list.OkValue.Where(path => PathUtil.IsInRootPath(path, folder)))
            {
                Result<Nothing, VersionControlError> removeResult = WorktreeRemove(workingDirectory, path);
                if (removeResult.IsError)
                {
                    // Stops at the first failed removal. Worktrees already removed in this loop
                    // stay removed.
                    return NewResult.Error(removeResult.ErrorValue);
                }
            }
            return NewResult.Ok();
        }
    }
}
