/*
 * Wraps LibGit2Sharp for the modeler's Git version control. Most public methods open the
 * repository at a working directory through Execute, run one query or command, and return
 * exceptions as VersionControlError results rather than throwing them. Configuration, branch, tag,
 * commit-note, fetch, push, merge and cherry-pick operations sit beside code that reads the rebase
 * state from the rebase folder. Conflicts on the project model file get their own path:
 * SaveConflictingMprs writes the base and theirs blobs into side folders and, unless both use the
 * DravoVio format, rebuilds those copies from their commits through worktrees using the
 * IGitRepositoryService the caller passes in. No repository handle outlives a call; the only
 * shared state is the injected services and one compiled regex.
 */
using System.Text.RegularExpressions;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Background;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api.Services;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.VersionControl.Git.Actions;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;
using Zenranix.Modeler.VersionControl.Git.Extensions;
using static Zenranix.Modeler.VersionControl.RevisionMetadata;
using Zenranix.Modeler.VersionControl.TeamServer;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.VersionControl.Git.Services.Repository;
using Zenranix.Modeler.VersionControl.Status;
using LibGit2Sharp;
using Zenranix.Modeler.Sprintr.Api;
using Metadata = Zenranix.Modeler.Storage.Metadata;
using ChangeKind = LibGit2Sharp.ChangeKind;
using LogLevel = Zenranix.Modeler.Utility.Logging.LogLevel;
using RebaseStatus = Zenranix.Modeler.VersionControl.Api.Status.RebaseStatus;
using static MoreLinq.Extensions.DistinctByExtension; // DistinctBy on net48

namespace Zenranix.Modeler.VersionControl.Git.Services.Repository
{
    /// <summary>
    /// Registered as a service that serves both the LibGit2 provider interface and the fallback
    /// provider interface. Every repository it touches is opened and disposed inside a single call,
    /// except the one Merge receives from its caller.
    /// </summary>
    [Service]
    internal sealed class LibGit2RepositoryProvider : ILibGit2RepositoryProvider, IGitRepositoryFallbackProvider
    {
        /// <summary>
        /// Resolved again on every access. Commit uses it to turn revision metadata into JSON
        /// stored as a commit note, and GetTags uses it to parse that JSON back.
        /// </summary>
        private static IRevisionMetadataManager RevisionMetadataManager { get { return ServiceLocator.ObsoleteResolve<IRevisionMetadataManager>(); } }
        private readonly IGitExceptionHandler gitExceptionHandler;
        private readonly IGitRemoteConnector gitRemoteConnector;
        private readonly IGitVersionControlAnalyticsScopeFactory analyticScopeFactory;
        private readonly IGitAuthenticationManager gitAuthenticationManager;
        private readonly IGitNetworkUtils gitNetworkUtils;
        private readonly IFileSystem fileSystem;
        private readonly IGitFolderUtils gitFolderUtils;
        private readonly IMetadataRetriever metadataRetriever;
        private readonly IGitBranchFactory gitBranchFactory;
        private readonly ILogger logger;

        /// <summary>
        /// Context text added to the error when the mine unit contents cannot be restored from
        /// HEAD.
        /// </summary>
        private const string SAVING_CONFLICTING_MPRS_MINE_VERSION = "saving conflicting mprs (mine version)";

        /// <summary>
        /// Captures the SHA value from the regex match group named objectSha.
        /// </summary>
        private const string shaGroupKey = "objectSha";
        /// <summary>
        /// Matches the two forms of LibGit2 "object not found" message and captures the object id
        /// in the objectSha group. For example, "object not found - no match for id (abc123)"
        /// yields "abc123". Wrap uses a match to decide whether fetching that one object and
        /// retrying can recover the failure.
        /// </summary>
        private static readonly string pattern = @"object not found - (no match for id|cannot read header for) \((?<objectSha>.+)\)";
        /// <summary>
        /// Built and compiled once per process and shared by every instance, because Wrap may run
        /// it on every failed attempt.
        /// </summary>
        private static readonly Regex regex = new(pattern, RegexOptions.Compiled);

        public LibGit2RepositoryProvider(IGitExceptionHandler gitExceptionHandler, IGitRemoteConnector gitRemoteConnector,
            IGitVersionControlAnalyticsScopeFactory analyticScopeFactory, IGitAuthenticationManager gitAuthenticationManager,
            IGitNetworkUtils gitNetworkUtils, IFileSystem fileSystem,
            ILogManager logManager, IGitFolderUtils gitFolderUtils, IMetadataRetriever metadataRetriever, IGitBranchFactory gitBranchFactory)
        {
            // The logger records Wrap's retry decisions, missing-object fetches and the database
            // formats involved in a model conflict.
            logger = logManager.GetCurrentClassLogger();
            this.gitExceptionHandler = gitExceptionHandler;
            this.gitRemoteConnector = gitRemoteConnector;
            this.analyticScopeFactory = analyticScopeFactory;
            this.gitAuthenticationManager = gitAuthenticationManager;
            this.gitNetworkUtils = gitNetworkUtils;
            this.fileSystem = fileSystem;
            this.gitFolderUtils = gitFolderUtils;
            this.metadataRetriever = metadataRetriever;
            this.gitBranchFactory = gitBranchFactory;
        }

        /// <summary>
        /// Compares the HEAD tip tree against both the index and the working directory, so staged
        /// and unstaged edits show up as one list. In a repository with no commits the tip is null,
        /// the call throws, and Execute returns that as an error.
        /// </summary>
        public Result<IList<FileChange>, VersionControlError> GetChangesOnDisk(string workingDirectory)
        {
            // The list is built with ToList while the repository is still open. A rename adds two
            // entries through FromTreeChange, so the list can be longer than the number of changed
            // tree entries.
            return Execute<IList<FileChange>>(workingDirectory, repo =>
                NewResult.Ok((IList<FileChange>)repo.Diff.Compare<TreeChanges>(repo.Head.Tip.Tree, DiffTargets.Index | DiffTargets.WorkingDirectory)
                    .SelectMany(c => FromTreeChange(c, workingDirectory)).ToList())
            );
        }

        /// <summary>
        /// Fetches from the named remote with the given refspecs. Both outcomes are reported to an
        /// analytics scope. LibGit2 and team-server failures are mapped to errors here; any other
        /// exception reaches Execute as a generic error.
        /// </summary>
        public Result<Nothing, VersionControlError> Fetch(string workingDirectory, string remoteName, string remoteUrl, List<string> fetchRefSpecs, bool isAutoFetch)
        {
            return Execute<Nothing>(workingDirectory, repo =>
            {
                // The automatic or manual mode is recorded on the analytics scope and also chooses
                // which credentials provider is created.
                var triggeredMode = isAutoFetch ? GitTriggeredMode.Automatic : GitTriggeredMode.Manual;
                var fetchScope = analyticScopeFactory.OpenFetchActionScope(GitVersionControlClient.LibGit2, triggeredMode);

                try
                {
                    // Prune is on, so remote-tracking references whose branch no longer exists on
                    // the remote are removed during the fetch.
                    var fetchOptions = new FetchOptions
                    {
                        CredentialsProvider = gitAuthenticationManager.CreateCredentialsProvider(isAutoTriggeredMode: isAutoFetch),
                        CertificateCheck = gitNetworkUtils.CertificateCheckHandler,
                        Prune = true
                    };
                    // The proxy settings depend on the remote URL. They are copied into the
                    // ProxyOptions object the FetchOptions already holds, rather than assigned as
                    // a new object.
                    fetchOptions.ProxyOptions.CopyFrom(gitNetworkUtils.CreateProxyOptions(remoteUrl));
                    repo.Network.Fetch(remoteName, fetchRefSpecs, fetchOptions);
                    fetchScope.AcceptSuccess();
                    return NewResult.Ok();
                }
                catch (LibGit2SharpException exception)
                {
                    // The failure is recorded on the scope before the exception handler builds the
                    // error, so the analytics see the raw exception.
                    fetchScope.AcceptFailure(error: exception);
                    var versionControlError = gitExceptionHandler.HandleException(exception, "Failed to fetch from remote repository.", remoteUrl);
                    return NewResult.Error(versionControlError);
                }
                catch (TeamServerRepositoryServiceException exception)
                {
                    fetchScope.AcceptFailure(error: exception);
                    return NewResult.Error(gitExceptionHandler.HandleTeamServerException(exception, "Failed to fetch from remote repository."));
                }
            });
        }

        /// <summary>
        /// Reads a key from the repository configuration. A null entry means the key is absent,
        /// which gives a NotFound-category error rather than a default value.
        /// </summary>
        public Result<T, VersionControlError> GetConfigValue<T>(string workingDirectory, string key)
        {
            return Execute<T>(workingDirectory, repo =>
            {
                var entry = repo.Config.Get<T>(key);
                // The explicit Result type lets the two branches of the conditional, an error and
                // an ok value, unify to one type.
                Result<T, VersionControlError> result = entry == null ? NewResult.Error(ConfigurationKeyIsNotFoundError(key)) : NewResult.Ok(entry.Value);
                return result;
            });
        }

        /// <summary>
        /// Same lookup as GetConfigValue, but a missing key gives default(T) as a success, for
        /// example false for a bool or null for a string.
        /// </summary>
        public Result<T, VersionControlError> GetConfigValueOrDefault<T>(string workingDirectory, string key)
        {
            return Execute<T>(workingDirectory, repo => { return NewResult.Ok(repo.Config.GetValueOrDefault<T>(key)); });
        }

        /// <summary>
        /// Reads only the global level. Configuration.BuildFrom(null) builds a configuration that
        /// is not tied to a repository, and the using statement disposes it before returning.
        /// </summary>
        public Result<T, VersionControlError> GetConfigValue<T>(string key)
        {
            try
            {
                // Every exception, including one raised while loading the configuration files, is
                // caught below and returned as an error.
                using var configuration = Configuration.BuildFrom(null);
                var entry = configuration.Get<T>(key, ConfigurationLevel.Global);
                Result<T, VersionControlError> result = entry == null ? NewResult.Error(ConfigurationKeyIsNotFoundError(key)) : NewResult.Ok(entry.Value);
                return result;
            }
            catch (Exception e)
            {
                return NewResult.Error(new VersionControlError(e));
            }
        }

        /// <summary>
        /// Global-level counterpart of GetConfigValueOrDefault: a missing key gives default(T) as a
        /// success.
        /// </summary>
        public Result<T, VersionControlError> GetConfigValueOrDefault<T>(string key)
        {
            try
            {
                using var configuration = Configuration.BuildFrom(null);
                return NewResult.Ok(configuration.GetValueOrDefault<T>(key, ConfigurationLevel.Global));
            }
            catch (Exception exception)
            {
                return NewResult.Error(new VersionControlError(exception));
            }
        }

        /// <summary>
        /// Writes to the global configuration, so the value applies to every repository of the
        /// current user.
        /// </summary>
        public Result<Nothing, VersionControlError> SetConfigValue<T>(string key, T value)
        {
            try
            {
                using var configuration = Configuration.BuildFrom(null);
                configuration.Set(key, value, ConfigurationLevel.Global);
                return NewResult.Ok();
            }
            catch (Exception exception)
            {
                return NewResult.Error(new VersionControlError(exception));
            }
        }

        /// <summary>
        /// Repository-level write through the Action overload of Execute, which returns Ok whenever
        /// the command does not throw.
        /// </summary>
        public Result<Nothing, VersionControlError> SetConfigValue<T>(string workingDirectory, string key, T value)
        {
            return Execute(workingDirectory, repo => repo.Config.Set<T>(key, value));
        }

        /// <summary>
        /// Removes the key from the repository configuration. Any exception the library throws
        /// becomes an error through Execute.
        /// </summary>
        public Result<Nothing, VersionControlError> UnsetConfigValue(string workingDirectory, string key)
        {
            return Execute(workingDirectory, repo => repo.Config.Unset(key));
        }

        /// <summary>
        /// Switches the working directory to the given branch or commit spec.
        /// </summary>
        public Result<Nothing, VersionControlError> Checkout(string workingDirectory, string branchSpec)
        {
            return Execute<Nothing>(workingDirectory, repository =>
            {
                try
                {
                    // Force overwrites local modifications in files that differ between the
                    // current and target trees, so uncommitted edits to those files are lost.
                    var options = new CheckoutOptions
                    {
                        CheckoutModifiers = CheckoutModifiers.Force
                    };
                    Commands.Checkout(repository, branchSpec, options);
                    return NewResult.Ok();
                }
                catch (LibGit2SharpException ex)
                {
                    return NewResult.Error(gitExceptionHandler.HandleException(ex, Zenranix.Modeler.VersionControl.Api.Properties.Resources.CommitFailureError, Option.None));
                }
            });
        }

        /// <summary>
        /// Returns the checked-out local branch, flagged as the main line when it or its upstream
        /// is the remote's default branch, with its last change time taken from the tip commit.
        /// </summary>
        public Result<IWorkingGitBranch, VersionControlError> GetCurrentBranch(string workingDirectory)
        {
            return Execute<IWorkingGitBranch>(workingDirectory, repo =>
            {
                // With a detached HEAD no branch has IsCurrentRepositoryHead set, which leads to
                // the error below.
                var branch = repo.Branches.SingleOrDefault(b => b.IsCurrentRepositoryHead);
                if (branch == null)
                {
                    return NewResult.Error(new VersionControlError("Couldn't get current branch, the repo is possibly in detached HEAD state"));
                }

                // GetDefaultBranchRef opens its own repository handle, so two handles on the same
                // directory are open at once here.
                var defaultBranchRefResult = GetDefaultBranchRef(workingDirectory);
                if (defaultBranchRefResult.IsError(out var error))
                {
                    return error.AsResultOf("retrieve default branch reference");
                }
                
                // GetBranchWithLastCommitDate throws when the branch factory fails; Execute turns
                // that into an error result.
                if (GetBranchWithLastCommitDate(branch, defaultBranchRefResult.OkValue) is IWorkingGitBranch res)
                {
                    return NewResult.Ok(res);
                }

                return NewResult.Error(new VersionControlError("Main branch should be of type ILocalGitBranch"));
            });
        }

        /// <summary>
        /// Lists the remote-tracking branches, each flagged as main line when it matches the
        /// remote's default branch.
        /// </summary>
        public Result<IList<ITrackingGitBranch>, VersionControlError> GetTrackingBranches(string workingDirectory)
        {
            return Execute<IList<ITrackingGitBranch>>(workingDirectory, repo =>
            {
                // Only remote branches with a direct reference are kept, which leaves out symbolic
                // ones such as a remote HEAD.
                var branches = repo.Branches.Where(b => b.IsRemote && b.Reference is DirectReference);

                var defaultBranchRefResult = GetDefaultBranchRef(workingDirectory);
                if (defaultBranchRefResult.IsError(out var error))
                {
                    return error.AsResultOf("retrieve default branch reference");
                }

                // Where the factory result is not an ITrackingGitBranch, the list holds null in
                // that position, so the list stays as long as the filtered branch set.
                return NewResult.Ok((IList<ITrackingGitBranch>)branches.Select(branch =>
                    GetBranchWithLastCommitDate(branch, defaultBranchRefResult.OkValue) is ITrackingGitBranch trackingBranch ? trackingBranch : null
                ).ToList());
            });
        }

        /// <summary>
        /// Collects the notes of local commits that are not yet on the upstream, keyed by commit
        /// id. The callback reads a note given the working directory and a commit SHA, so note
        /// reading stays with the caller.
        /// </summary>
        public Result<Dictionary<ObjectId, string>, VersionControlError> SaveUnpublishedNotes(string workingDirectory, Func<string, string, Result<string, VersionControlError>> readObjectNotes)
        {
            return Execute<Dictionary<ObjectId, string>>(workingDirectory, repo => NewResult.Ok(GetNonPushedCommitNotes(repo, readObjectNotes)));
        }

        /// <summary>
        /// Puts back notes collected by SaveUnpublishedNotes, for example after history has been
        /// rewritten.
        /// </summary>
        public Result<Nothing, VersionControlError> RestoreUnpublishedNotes(string workingDirectory, GitSignature signature, Dictionary<ObjectId, string> notes)
        {
            return Execute(workingDirectory, repo => TryRestoreCommitNotes(repo, signature, notes));
        }

        /// <summary>
        /// An empty dictionary returns Ok without touching the repository.
        /// </summary>
        private Result<Nothing, VersionControlError> TryRestoreCommitNotes(LibGit2Sharp.Repository repo, GitSignature signature, Dictionary<ObjectId, string> commitNotes)
        {
            if (!commitNotes.Any())
            {
                return NewResult.Ok();
            }

            var libgitSignature = signature.AsLibGit2Signature();
            foreach (var note in commitNotes)
            {
                // Each note goes into the mx_metadata notes namespace, with the same signature as
                // author and committer. Notes.Add replaces a note already present on that commit
                // in that namespace.
                repo.Notes.Add(note.Key, note.Value, libgitSignature, libgitSignature, "mx_metadata");
            }

            return NewResult.Ok();
        }

        /// <summary>
        /// Walks the HEAD log and reads notes for the commits before the first one the upstream
        /// also contains. For example, with a log of C3, C2, C1 and an upstream holding C1, the
        /// index is 2, so the notes of C3 and C2 are read.
        /// </summary>
        private Dictionary<ObjectId, string> GetNonPushedCommitNotes(LibGit2Sharp.Repository repo, Func<string, string, Result<string, VersionControlError>> readObjectNotes)
        {
            var notes = new Dictionary<ObjectId, string>();
            // No commits or no upstream gives an empty dictionary instead of an error.
            if (!repo.Commits.Any() || repo.Head.TrackedBranch == null)
            {
                return notes;
            }

            // The first commit in HEAD's log that the upstream branch's log also contains marks
            // the boundary of what has been pushed.
            var lastPushedCommit = repo.Commits.FirstOrDefault(c => repo.Head.TrackedBranch.Commits.Contains(c));
            if (lastPushedCommit == null)
            {
                return notes;
            }

            // The boundary comes from the same log, so its index is the number of commits ahead of
            // it.
            var index = repo.Commits.IndexOf(c => c.Sha.Equals(lastPushedCommit.Sha));
            for (var i = 0; i < index; i++)
            {
                var commit = repo.Commits.ElementAt(i);
                var noteResult = readObjectNotes.Invoke(repo.Info.WorkingDirectory, commit.Sha);
                // A failed note read is treated like a missing note. Blank notes are skipped, so
                // only commits with real content get an entry.
                var note = noteResult.IsOk ? noteResult.OkValue : null;
                if (!string.IsNullOrWhiteSpace(note))
                {
                    notes.Add(commit.Id, note);
                }
            }

            return notes;
        }

        /// <summary>
        /// Returns how far HEAD is behind and ahead of its upstream.
        /// </summary>
        public Result<(int behindBy, int aheadBy), VersionControlError> GetCommitCounters(string workingDirectory)
        {
            return Execute<(int behindBy, int aheadBy)>(workingDirectory, repo =>
            {
                var head = repo.Head;

                // A null head or missing tracking data, as when there is no upstream, gives zero
                // for both counters.
                return NewResult.Ok((
                    behindBy: head?.TrackingDetails.BehindBy ?? 0,
                    aheadBy: head?.TrackingDetails.AheadBy ?? 0
                ));
            });
        }

        /// <summary>
        /// True when the current branch has an upstream configured.
        /// </summary>
        public Result<bool, VersionControlError> IsCurrentBranchTracking(string workingDirectory)
        {
            return Execute<bool>(workingDirectory, repo => NewResult.Ok(repo.Head.IsTracking));
        }

        /// <summary>
        /// Returns the remote of the current branch, its URL and the fetch refspecs to use with
        /// Fetch.
        /// </summary>
        public Result<(string remoteName, Uri remoteUrl, List<string> fetchRefSpecs), VersionControlError> ExtractRemoteDetails(string workingDirectory)
        {
            return Execute<(string remoteName, Uri remoteUrl, List<string> fetchRefSpecs)>(workingDirectory, repo =>
            {
                var remote = repo.Network.Remotes[repo.Head.RemoteName];
                // The notes refspec is appended so fetches also bring the commit metadata notes.
                // The leading plus lets the local notes reference be overwritten even when the
                // update is not a fast-forward.
                var fetchRefSpecs = remote.FetchRefSpecs.Select(x => x.Specification).Append("+refs/notes/mx_metadata:refs/notes/mx_metadata").ToList();
                return NewResult.Ok((remote.Name, new Uri(remote.Url), fetchRefSpecs));
            });
        }

        /// <summary>
        /// Commits every change in the working directory and attaches the revision metadata as a
        /// note, returning the new commit hash as a revision.
        /// </summary>
        public Result<Revision, VersionControlError> Commit(string workingDirectory, GitSignature signature, string commitMessage, IRevisionMetadata revisionMetadata)
        {
            return Execute<Revision>(workingDirectory, repo =>
            {
                try
                {
                    var librarySignature = signature.AsLibGit2Signature();
                    // The "*" pattern stages every changed, added and deleted file, so the commit
                    // reflects the whole working directory, not just what was staged before.
                    Commands.Stage(repo, "*");
                    var commit = repo.Commit(commitMessage, librarySignature, librarySignature);
                    // The note is added after the commit exists. If this step throws, the commit
                    // stays but the caller receives an error.
                    repo.Notes.Add(commit.Id, RevisionMetadataManager.ToJson(revisionMetadata), librarySignature, librarySignature, "mx_metadata");
                    return NewResult.Ok(Revision.Hash(commit.Sha));
                }
                catch (EmptyCommitException)
                {
                    // LibGit2Sharp throws EmptyCommitException when the staged tree equals the
                    // parent's, which is reported as a dedicated nothing-to-commit error.
                    return NewResult.Error((VersionControlError)new NothingToCommitError(Zenranix.Modeler.VersionControl.Api.Properties.Resources.CommitNoChangesToCommitMessage));
                }
                catch (Exception exception)
                {
                    return NewResult.Error(new VersionControlError(exception));
                }
            });
        }

        /// <summary>
        /// Combines three independent conditions into flags. For example, ahead by 2, behind by 0
        /// and a modified tracked file gives LocalChanges | PossibleConflictWithUpstream.
        /// </summary>
        public Result<GitRepositorySynchronizationStatus, VersionControlError> CheckRepositoryStatus(string workingDirectory)
        {
            return Execute<GitRepositorySynchronizationStatus>(workingDirectory, repo =>
            {
                // The counters are null when there is no upstream; treating null as zero leaves
                // those flags unset.
                var aheadBy = repo.Head.TrackingDetails.AheadBy ?? 0;
                var behindBy = repo.Head.TrackingDetails.BehindBy ?? 0;

                var hasUpstreamChanges = false;
                var hasLocalChanges = false;
                var hasPossibleConflictWithUpstream = false;

                if (aheadBy > 0)
                {
                    hasLocalChanges = true;
                }

                if (behindBy > 0)
                {
                    hasUpstreamChanges = true;
                }

                // Untracked files do not count here, because IsRepositoryDirty excludes them.
                if (IsRepositoryDirty(repo))
                {
                    hasPossibleConflictWithUpstream = true;
                }

                // Starts from None so the flags can be OR-ed in independently; with nothing set
                // the result stays None.
                var result = GitRepositorySynchronizationStatus.None;
                if (hasLocalChanges)
                {
                    result |= GitRepositorySynchronizationStatus.LocalChanges;
                }

                if (hasUpstreamChanges)
                {
                    result |= GitRepositorySynchronizationStatus.UpstreamChanges;
                }

                if (hasPossibleConflictWithUpstream)
                {
                    result |= GitRepositorySynchronizationStatus.PossibleConflictWithUpstream;
                }

                return NewResult.Ok(result);
            });
        }

        /// <summary>
        /// Reports the base and theirs copy paths and the conflict type when the project file is in
        /// conflict, and a null info otherwise.
        /// </summary>
        public Result<MprConflictInfo, VersionControlError> GetMprConflicts(string projectFilePath)
        {
            var workingDirectory = System.IO.Path.GetDirectoryName(projectFilePath).ThrowIfNull();
            return Execute<MprConflictInfo>(workingDirectory, repo =>
            {
                var fileName = System.IO.Path.GetFileName(projectFilePath).ThrowIfNull();
                // The conflict is looked up by file name alone, so this finds it only when the
                // project file sits at the root of the repository it opens.
                var conflict = repo.Index.Conflicts[fileName];
                if (conflict != null)
                {
                    var mprConflictFilePaths = GitUtils.GetConflictedMprsFilePaths(projectFilePath);
                    var conflictType = GetConflictType(repo.Info.CurrentOperation);

                    return NewResult.Ok(new MprConflictInfo(mprConflictFilePaths.BaseFilePath, mprConflictFilePaths.TheirsFilePath, conflictType));
                }

                // No conflict is a success carrying null, not an error.
                return NewResult.Ok((MprConflictInfo)null);
            });
        }

        /// <summary>
        /// Resolves a conflict on one path by staging it, and can also clear the conflict cache
        /// folder.
        /// </summary>
        public Result<Nothing, VersionControlError> MarkConflictAsResolved(IGitRepositoryService gitRepositoryService, string workingDirectory, string relativePath, bool removeConflictCacheDirectory)
        {
            return Execute(workingDirectory, repo =>
            {
                // Staging the path replaces its conflict entries in the index with the
                // working-directory version, which is what marks the conflict as resolved.
                Commands.Stage(repo, relativePath);

                if (!removeConflictCacheDirectory)
                {
                    return;
                }

                var cacheDir = System.IO.Path.Combine(workingDirectory, GitConstants.CONFLICT_CACHE_DIRECTORY_NAME);
                // Worktrees registered under the cache folder are removed before the folder
                // itself, so no registered worktree is left pointing into a deleted folder.
                gitRepositoryService.WorktreeRemoveAllIn(workingDirectory, cacheDir);
                fileSystem.DeleteDirectory(cacheDir);
            });
        }

        /// <summary>
        /// True when any conflicted path is a model-related file. It opens its own repository
        /// handle through GetConflictingMprFiles.
        /// </summary>
        public Result<bool, VersionControlError> IsProjectFileConflicted(string workingDirectory)
        {
            var result = GetConflictingMprFiles(workingDirectory);
            if (result.IsOk(out var paths))
            {
                return NewResult.Ok(paths.Any());
            }

            return result.ErrorValue.AsResultOf("get conflicting mpr files");
        }

        public Result<bool, VersionControlError> LocalBranchExists(string workingDirectory, string branchName)
        {
            return Execute<bool>(workingDirectory, repo =>
            {
                // The match is a case-insensitive comparison of the whole name, so "fix" matches
                // "fix" and remote branches such as "origin/fix", but not "bugfix".
                var exists = repo.Branches.Any(branch => branch.FriendlyName.Equals(branch.IsRemote ? branch.RemoteName + "/" + branchName : branchName, StringComparison.InvariantCultureIgnoreCase));
                return NewResult.Ok(exists);
            });
        }

        public Result<Nothing, VersionControlError> Stage(string workingDirectory, string path)
        {
            return Execute<Nothing>(workingDirectory, repository =>
            {
                Commands.Stage(repository, path);
                return NewResult.Ok();
            });
        }

        /// <summary>
        /// Maps the in-progress operation, such as a merge or rebase, to a GitRepositoryStatus,
        /// through the static overload.
        /// </summary>
        public Result<GitRepositoryStatus, VersionControlError> GetRepositoryStatus(string workingDirectory)
        {
            return Execute<GitRepositoryStatus>(workingDirectory, repo => NewResult.Ok(GetRepositoryStatus(repo)));
        }

        /// <summary>
        /// Decides whether a branch is the main line by comparing the local branch and its upstream
        /// with the remote's default branch reference.
        /// </summary>
        public Result<bool, VersionControlError> IsMainBranch(string workingDirectory, IGitBranch branch)
        {
            return Execute<bool>(workingDirectory, repo =>
            {
                var defaultBranchRefResult = GetDefaultBranchRef(workingDirectory);
                if (defaultBranchRefResult.IsError(out var error))
                {
                    return error.AsResultOf("retrieve default branch reference");
                }

                // Only a local branch with exactly the same canonical name is accepted;
                // SingleOrDefault returns null when there is none.
                var localRepoBranch = repo.Branches.SingleOrDefault(b => b.CanonicalName == branch.CanonicalName && !b.IsRemote);
                if (localRepoBranch == null)
                {
                    return NewResult.Error(new VersionControlError($"Unable to find branch '{defaultBranchRefResult.OkValue}'"));
                }

                // Either the branch itself or its upstream may match. An empty default reference
                // matches neither, so the answer is then false.
                var localMainExists = localRepoBranch.CanonicalName == defaultBranchRefResult.OkValue;
                var remoteMainExists = localRepoBranch.UpstreamBranchCanonicalName == defaultBranchRefResult.OkValue;
                return NewResult.Ok(localMainExists || remoteMainExists);
            });
        }

        /// <summary>
        /// Checks that a local branch ending with the given name exists and is tracked, and returns
        /// Ok when both hold.
        /// </summary>
        public Result<Nothing, VersionControlError> RewriteRemoteUri(string workingDirectory, string branchName, Uri remoteUri)
        {
            return Execute<Nothing>(workingDirectory, repo =>
            {
                // EndsWith also matches longer names, so "fix" selects "bugfix". If two local
                // branches match, SingleOrDefault throws and Execute returns that as an error.
                var branch = repo.Branches.SingleOrDefault(b => b.FriendlyName.EndsWith(branchName) && !b.IsRemote);
                if (branch == null)
                {
                    return NewResult.Error(new VersionControlError($"Branch '{branchName}' does not exist in the repository at '{workingDirectory}'"));
                }

                // A branch without a remote name has no upstream, which is reported as not
                // tracked.
                if (string.IsNullOrWhiteSpace(branch.RemoteName))
                {
                    return NewResult.Error(new VersionControlError($"Branch '{branchName}' is not tracked in the repository at '{workingDirectory}'"));
                }

                return NewResult.Ok();
            });
        }

        public Result<Nothing, VersionControlError> DeleteTag(string workingDirectory, string tagName)
        {
            return Execute<Nothing>(workingDirectory, repo =>
            {
                try
                {
                    repo.Tags.Remove(tagName);
                    return NewResult.Ok();
                }
                catch (LibGit2SharpException ex)
                {
                    return NewResult.Error(gitExceptionHandler.HandleException(ex, $"Failed to delete '{tagName}' tag.", Option.None));
                }
            });
        }

        /// <summary>
        /// Creates an annotated tag on the given revision, signed with the given signature.
        /// </summary>
        public Result<Nothing, VersionControlError> CreateTag(string workingDirectory, GitSignature signature, string revisionHash, string tagName, string tagAnnotation)
        {
            return Execute<Nothing>(workingDirectory, repo =>
            {
                try
                {
                    // A tag with the same friendly name gives TagAlreadyExistsError before any
                    // write is attempted.
                    if (repo.Tags.Any(t => t.FriendlyName == tagName))
                    {
                        return NewResult.Error((VersionControlError)new Zenranix.Modeler.Core.VersionControl.Operations.Errors.TagAlreadyExistsError());
                    }

                    // Passing an annotation makes ApplyTag create an annotated tag object instead
                    // of a lightweight reference.
                    repo.ApplyTag(tagName, revisionHash, signature.AsLibGit2Signature(), tagAnnotation);
                    return NewResult.Ok();
                }
                catch (LibGit2SharpException ex)
                {
                    return NewResult.Error(gitExceptionHandler.HandleException(ex, "Failed to tag commit.", Option.None));
                }
            });
        }

        /// <summary>
        /// Creates a local branch at a revision and sets its upstream to a same-named branch on
        /// HEAD's remote. It neither pushes nor checks out the new branch.
        /// </summary>
        public Result<IWorkingGitBranch, VersionControlError> CreateBranch(string workingDirectory, string branchName, string revision)
        {
            return Execute<IWorkingGitBranch>(workingDirectory, repo =>
            {
                try
                {
                    // A branch can be created only when HEAD tracks a remote, because the new
                    // branch takes its remote from HEAD.
                    if (!repo.Head.IsTracking)
                    {
                        return NewResult.Error((VersionControlError)new NoRemoteTrackingBranchError($"{Zenranix.Modeler.VersionControl.Api.Properties.Resources.FailedToCreateGitBranchError} {Zenranix.Modeler.VersionControl.Api.Properties.Resources.NotConnectedToServerError}"));
                    }

                    // The length check uses the remote name as well as the branch name, since both
                    // take part in the length GitUtils checks.
                    if (GitUtils.IsBranchNameTooLong(workingDirectory, repo.Head.RemoteName, branchName))
                    {
                        return NewResult.Error(new VersionControlError(Zenranix.Modeler.VersionControl.Api.Properties.Resources.BranchNameTooLongError));
                    }

                    var commit = repo.Lookup<Commit>(revision);
                    // The branch points at the looked-up commit. An unknown revision fails in the
                    // library and surfaces either through the catch below or through Execute.
                    var newBranch = repo.CreateBranch(branchName, commit);
                    var remote = repo.Network.Remotes[repo.Head.RemoteName];

                    // The upstream gets the new branch's own canonical name. For example, a new
                    // "feature" tracks refs/heads/feature on HEAD's remote, which need not exist
                    // yet.
                    repo.Branches.Update(newBranch,
                        b => b.Remote = remote.Name,
                        b => b.UpstreamBranch = newBranch.CanonicalName);

                    // The new branch is never flagged as the main line.
                    var result = gitBranchFactory.CreateWorkingBranch(newBranch.CanonicalName, false);
                    if (result.IsError(out var error))
                    {
                        return error.AsResultOf("create a local branch instance");
                    }

                    return NewResult.Ok(result.OkValue);
                }
                catch (LibGit2SharpException ex)
                {
                    return NewResult.Error(gitExceptionHandler.HandleException(ex, "Failed to create branch.", Option.None));
                }
            });
        }

        /// <summary>
        /// Deletes a local branch by its name.
        /// </summary>
        public Result<Nothing, VersionControlError> RemoveLocalBranch(string workingDirectory, IWorkingGitBranch branch)
        {
            return Execute<Nothing>(workingDirectory, repo =>
            {
                try
                {
                    repo.Branches.Remove(branch.Name);
                    return NewResult.Ok();
                }
                catch (LibGit2SharpException ex)
                {
                    return NewResult.Error(gitExceptionHandler.HandleException(ex, "Failed to remove local branch.", Option.None));
                }
            });
        }

        /// <summary>
        /// Merges a branch into the caller's repository, which this method neither opens nor
        /// disposes. The analytics scope records success or failure.
        /// </summary>
        public Result<GitMergeStatus, VersionControlError> Merge(IRepository repository, Branch branch, GitSignature signature, FastForwardStrategy strategy)
        {
            var mergeScope = analyticScopeFactory.OpenMergeActionScope(GitVersionControlClient.LibGit2);
            try
            {
                // CommitOnSuccess is off, so a clean merge leaves its result staged for the caller
                // to commit. Conflict notifications are requested during checkout.
                var mergeOptions = new MergeOptions
                {
                    CommitOnSuccess = false,
                    FastForwardStrategy = strategy,
                    CheckoutNotifyFlags = CheckoutNotifyFlags.Conflict,
                };
                var result = repository.Merge(branch, signature.AsLibGit2Signature(), mergeOptions);
                // A null merge result is treated as an error, and the scope is not marked as a
                // success in that case.
                if (result == null)
                {
                    return NewResult.Error((VersionControlError)new MergeResultNullError("Something wrong happened"));
                }

                mergeScope.AcceptSuccess();
                return NewResult.Ok(result.Status.ToMergeStatus());
            }
            catch (LibGit2SharpException exception)
            {
                mergeScope.AcceptFailure(error: exception);
                return NewResult.Error(gitExceptionHandler.HandleException(exception, "Failed to merge the feature branch", branch.FriendlyName));
            }
            catch (TeamServerRepositoryServiceException ex)
            {
                mergeScope.AcceptFailure(error: ex);
                return NewResult.Error((VersionControlError)new TeamServerUnavailableError(ex));
            }
        }

        /// <summary>
        /// Returns the friendly name of HEAD's upstream, for example "origin/main". Without an
        /// upstream the property access throws, and Execute returns that as an error.
        /// </summary>
        public Result<string, VersionControlError> GetHeadTrackedBranchName(string workingDirectory)
        {
            return Execute<string>(workingDirectory, repo =>
            {
                return NewResult.Ok(repo.Head.TrackedBranch.FriendlyName);
            });
        }

        /// <summary>
        /// Returns the SHA at the tip of HEAD's upstream. A missing upstream or tip gives a
        /// resource-based error instead of an exception.
        /// </summary>
        public Result<string, VersionControlError> GetHeadTrackedBranchSha(string workingDirectory)
        {
            return Execute<string>(workingDirectory, repo =>
            {
                var trackedBranchTip = repo.Head.TrackedBranch?.Tip;
                if (trackedBranchTip == null)
                {
                    return NewResult.Error(new VersionControlError(Zenranix.Modeler.VersionControl.Api.Properties.Resources.FailedRetrieveLatestCommit));
                }
                return NewResult.Ok(trackedBranchTip.Sha);
            });
        }

        /// <summary>
        /// Looks up the symbolic HEAD reference of the current branch's remote, giving None when
        /// that remote has no such reference.
        /// </summary>
        private Option<SymbolicReference> TryGetRemoteHeadReference(IRepository repository)
        {
            // GitUtils builds the reference path from the remote name; only symbolic references
            // are searched for it.
            var name = GitUtils.GetHeadRefPath(repository.Head.RemoteName);
            var reference = repository.Refs.OfType<SymbolicReference>().SingleOrDefault(@ref => @ref.CanonicalName == name);
            return Option.From(reference);
        }

        /// <summary>
        /// Works out the remote's default branch reference, preferring the local remote-HEAD
        /// reference and falling back to asking the remote.
        /// </summary>
        public Result<string, VersionControlError> GetDefaultBranchRef(string workingDirectory)
        {
            return Execute<string>(workingDirectory, repo =>
            {
                // With a remote HEAD reference present, its target name is used directly and no
                // network call is made.
                return NewResult.Ok(TryGetRemoteHeadReference(repo)
                    .Select(headRef => headRef.TargetIdentifier)
                    .ValueOrElse(() =>
                    {
                        // The remote is asked only outside a rebase and only when HEAD tracks a
                        // branch, because that is when HEAD names a branch with a remote.
                        if (GetRepositoryStatus(repo) != GitRepositoryStatus.Rebasing && repo.Head.IsTracking)
                        {
                            var remoteUrl = repo.Network.Remotes[repo.Head.RemoteName].Url;
                            if (gitRemoteConnector.GetRemoteDefaultBranch(remoteUrl).IsOk(out var defaultBranch))
                            {
                                return defaultBranch;
                            }
                        }

                        // When no source gives an answer, the result is an empty string as a
                        // success, so callers comparing names with it find no match.
                        return string.Empty;
                    }));
            });
        }

        /// <summary>
        /// Initialises a repository whose HEAD names the given branch, adds "origin" as its remote,
        /// and links the branch to origin's same-named branch. It returns the path that
        /// Repository.Init returns.
        /// </summary>
        public Result<string, VersionControlError> MakeDirectoryVersioned(string workingDirectory, string branchName, string remoteUrl)
        {
            try
            {
                // Only LibGit2SharpException is caught here; other exceptions from these steps
                // propagate to the caller.
                var localWorkingDirectory = LibGit2Sharp.Repository.Init(workingDirectory);

                using var repo = new LibGit2Sharp.Repository(localWorkingDirectory);

                // Required to have the correct mainline upstream: the unborn HEAD names the branch.
                repo.Refs.Add("HEAD", "refs/heads/" + branchName, true);

                // Make the origin of the repo the remote

                var remote = repo.Network.Remotes.Add("origin", remoteUrl);

                // The upstream is configured for the branch the unborn HEAD names, which is why
                // the HEAD reference has to be set first.
                repo.Branches.Update(repo.Head,
                    b => b.Remote = remote.Name,
                    b => b.UpstreamBranch = "refs/heads/" + branchName);

                // Setup the HEAD for the origin.
                var remoteHeadRef = GitUtils.GetHeadRefPath(remote.Name);
                
                // Pointing origin's HEAD at the tracked branch lets TryGetRemoteHeadReference, and
                // so GetDefaultBranchRef, find the default branch without contacting the remote.
                repo.Refs.Add(remoteHeadRef, repo.Head.TrackedBranch.Reference, true);

                return NewResult.Ok(localWorkingDirectory);
            }
            catch (LibGit2SharpException ex)
            {
                return NewResult.Error(gitExceptionHandler.HandleException(ex, "Failed to make the directory " + workingDirectory + " versioned", remoteUrl));
            }
        }

        /// <summary>
        /// True while the index still has at least one conflict entry, for any path.
        /// </summary>
        public Result<bool, VersionControlError> IsIndexHasConflicts(string workingDirectory)
        {
            return Execute<bool>(workingDirectory, repo => NewResult.Ok(repo.Index.Conflicts.Any()));
        }

        /// <summary>
        /// True when HEAD's upstream has commits HEAD lacks. Without an upstream, the null counter
        /// becomes zero and the answer is false.
        /// </summary>
        public Result<bool, VersionControlError> IsUpdateNecessary(string workingDirectory)
        {
            return Execute<bool>(workingDirectory, repo => NewResult.Ok(repo.Head.TrackingDetails.BehindBy.GetValueOrDefault() > 0));
        }

        /// <summary>
        /// Deletes a local branch unless it is the one HEAD's upstream corresponds to.
        /// </summary>
        public Result<Nothing, VersionControlError> DeleteBranch(string workingDirectory, IGitBranch branch)
        {
            return Execute<Nothing>(workingDirectory, repo =>
            {
                // The comparison strips the remote prefix from HEAD's upstream name, so
                // "origin/feature" blocks deleting a branch named "feature".
                if (IsCurrentBranchTrackingBranchOf(repo, branch))
                {
                    return NewResult.Error(new VersionControlError(Zenranix.Modeler.VersionControl.Api.Properties.Resources.CannotDeleteCurrentBranchError));
                }

                if (!repo.Head.IsTracking)
                {
                    return NewResult.Error((VersionControlError)new NoRemoteTrackingBranchError($"{string.Format(Zenranix.Modeler.VersionControl.Api.Properties.Resources.FailedToDeleteBranchError, branch.Name)} {Zenranix.Modeler.VersionControl.Api.Properties.Resources.NotConnectedToServerError}"));
                }

                repo.Branches.Remove(branch.Name);
                return NewResult.Ok();
            });
        }

        /// <summary>
        /// A hard reset to the HEAD tip discards every change to tracked files in the index and
        /// working directory; untracked files stay.
        /// </summary>
        public Result<Nothing, VersionControlError> Reset(string workingDirectory)
        {
            return Execute<Nothing>(workingDirectory, repo =>
            {
                try
                {
                    repo.Reset(ResetMode.Hard, repo.Head.Tip);
                    return NewResult.Ok();
                }
                catch (LibGit2SharpException ex)
                {
                    return NewResult.Error(gitExceptionHandler.HandleException(ex, "Failed to Reset.", Option.None));
                }
            });
        }

        /// <summary>
        /// Deletes every local branch except the given one, which is matched by canonical name.
        /// </summary>
        public Result<Nothing, VersionControlError> DeleteExtraBranches(string workingDirectory, IWorkingGitBranch exceptBranch)
        {
            return Execute<Nothing>(workingDirectory, repo =>
            {
                try
                {
                    // ToList builds the list of branches before the loop, so the branch collection
                    // is not enumerated while branches are being removed from it.
                    foreach (var branch in repo.Branches.Where(b => !b.IsRemote).Where(b => b.CanonicalName != exceptBranch.CanonicalName).ToList())
                    {
                        repo.Branches.Remove(branch);
                    }

                    return NewResult.Ok();
                }
                catch (LibGit2SharpException ex)
                {
                    return NewResult.Error(gitExceptionHandler.HandleException(ex, "Failed to delete extra branches.", Option.None));
                }
            });
        }

        /// <summary>
        /// Builds the checkout details, a working branch plus the remote URL, for HEAD of the
        /// repository holding the project file.
        /// </summary>
        public Result<GitLocalCheckoutDetails, VersionControlError> GetLocalCheckout(string projectFilePath, bool isSprintrProject)
        {
            var workingDirectory = Path.GetDirectoryName(projectFilePath);
            return Execute<GitLocalCheckoutDetails>(workingDirectory, repo =>
            {
                // A HEAD without a remote name, whether the branch is untracked or HEAD is
                // missing, is reported as an error before any remote lookup.
                if (string.IsNullOrWhiteSpace(repo.Head?.RemoteName))
                {
                    return NewResult.Error(new VersionControlError("Remote was not found."));
                }

                var headRefOption = TryGetRemoteHeadReference(repo);
                var (gitLine, gitRepo) = GetGitLineAndGitRepo(repo, repo.Head, headRefOption, isSprintrProject);
                return NewResult.Ok(new GitLocalCheckoutDetails(gitLine, gitRepo));
            });
        }

        /// <summary>
        /// Same details as GetLocalCheckout, for use during a rebase, when HEAD is detached and
        /// does not name the branch.
        /// </summary>
        public Result<GitLocalCheckoutDetails, VersionControlError> GetLocalCheckoutForRebase(string projectFilePath, bool isSprintrProject)
        {
            var workingDirectory = Path.GetDirectoryName(projectFilePath);
            return Execute<GitLocalCheckoutDetails>(workingDirectory, repo =>
            {
                // The branch being rebased is read from the rebase folder, so this fails when no
                // rebase is in progress.
                var head = GetRebaseHeadName(workingDirectory);
                if (!head.IsOk(out var headName))
                {
                    return head.ErrorValue.AsResultOf("retrieve rebase head name");
                }

                var currentBranch = repo.Branches.FirstOrDefault(br => br.CanonicalName.Equals(headName));
                // The remote HEAD reference is looked up for the remote of the branch being
                // rebased rather than for HEAD's remote.
                var remoteHeadName = GitUtils.GetHeadRefPath(currentBranch?.RemoteName);
                var headRefOption = Option.From(repo.Refs.OfType<SymbolicReference>().SingleOrDefault(@ref => @ref.CanonicalName == remoteHeadName));

                var (gitLine, gitRepo) = GetGitLineAndGitRepo(repo, currentBranch, headRefOption, isSprintrProject);
                return NewResult.Ok(new GitLocalCheckoutDetails(gitLine, gitRepo));
            });
        }

        /// <summary>
        /// Creates the working branch and returns it with the URL of the branch's remote.
        /// </summary>
        private (IWorkingGitBranch gitLine, string gitRepo  ) GetGitLineAndGitRepo(LibGit2Sharp.IRepository repo, Branch currentBranch, Option<SymbolicReference> headRefOption, bool isSprintrProject)
        {
            bool IsSprintrMainLine()
            {
                if (isSprintrProject)
                {
                    return currentBranch?.FriendlyName == "main";
                }

                return false;
            }

            // && binds tighter than ||. The branch is the main line when the remote HEAD targets
            // its upstream reference, or, for a Sprintr project, when it is the local branch named
            // "main".
            var isHeadReferenceTarget = headRefOption.TryGetValue(out var headRef) && headRef.Target == currentBranch.TrackedBranch?.Reference || IsSprintrMainLine();
            var gitLine = this.gitBranchFactory.CreateWorkingBranch(currentBranch.CanonicalName, isHeadReferenceTarget).OkValue;
            var gitRepo = repo.Network.Remotes[currentBranch?.RemoteName].Url;

            return (gitLine, gitRepo);
        }

        /// <summary>
        /// Lists conflicted paths that are not model-related, as absolute paths.
        /// </summary>
        public Result<IEnumerable<string>, VersionControlError> GetConflictingFiles(string workingDirectory)
        {
            // Each conflict takes its path from ours, else theirs, else ancestor, so a file
            // deleted on one side still appears. ToList runs the query before Execute disposes the
            // repository; a lazy query would run on a disposed repository.
            return Execute<IEnumerable<string>>(workingDirectory,  repo => NewResult.Ok(repo.Index.Conflicts
                .Select(conflict => conflict.Ours?.Path ?? conflict.Theirs?.Path ?? conflict.Ancestor?.Path)
                .Where(path => path is not null)
                .Where(path => FilterFile(path, FileType.WithoutMprRelated))
                .Select(path => Path.Combine(workingDirectory, path)).ToList().AsEnumerable()));
        }

        /// <summary>
        /// Lists only the conflicted model-related paths, built the same way and materialised for
        /// the same reason.
        /// </summary>
        public Result<IEnumerable<string>, VersionControlError> GetConflictingMprFiles(string workingDirectory)
        {
            return Execute<IEnumerable<string>>(workingDirectory,  repo => NewResult.Ok(repo.Index.Conflicts
                .Select(conflict => conflict.Ours?.Path ?? conflict.Theirs?.Path ?? conflict.Ancestor?.Path)
                .Where(path => path is not null)
                .Where(path => FilterFile(path, FileType.OnlyMprRelated))
                .Select(path => Path.Combine(workingDirectory, path)).ToList().AsEnumerable()));
        }

        /// <summary>
        /// Applies the model-file test from MprUtils according to the requested filter; All and any
        /// unknown value keep every path.
        /// </summary>
        private static bool FilterFile(string path, FileType fType)
        {
            return fType switch
            {
                FileType.OnlyMprRelated => MprUtils.IsMprRelatedFile(path),
                FileType.WithoutMprRelated => !MprUtils.IsMprRelatedFile(path),
                FileType.All => true,
                _ => true
            };
        }

        /// <summary>
        /// True when HEAD has commits its upstream lacks. No upstream gives false.
        /// </summary>
        public Result<bool, VersionControlError> NonPushedCommitsExist(string workingDirectory)
        {
            return Execute<bool>(workingDirectory, repo => NewResult.Ok(repo.Head.TrackingDetails.AheadBy.GetValueOrDefault() > 0));
        }

        /// <summary>
        /// Cherry-picks one commit onto the current branch. A failure caused by a missing Git
        /// object is retried once per missing object through Wrap.
        /// </summary>
        public Result<bool, VersionControlError> CherryPick(string projectFilePath, string commitHash, GitSignature signature, IGitRepositoryService gitRepositoryService)
        {
            var workingDirectory = Path.GetDirectoryName(projectFilePath);
            return Execute<bool>(workingDirectory, repo =>
            {
                try
                {
                    if (!repo.Head.IsTracking)
                    {
                        return NewResult.Error((VersionControlError)new NoRemoteTrackingBranchError($"{Zenranix.Modeler.VersionControl.Api.Properties.Resources.FailedToPortFixError} {Zenranix.Modeler.VersionControl.Api.Properties.Resources.NotConnectedToServerError}"));
                    }

                    var commit = repo.Lookup<Commit>(commitHash);
                    // Before each retry the cleanup step hard-resets and removes untracked files,
                    // so a partial cherry-pick does not get in the way of the next attempt.
                    var cherryPickResult = this.Wrap(workingDirectory, gitRepositoryService,
                        () => repo.CherryPick(commit, signature.AsLibGit2Signature()),
                        () =>
                        {
                            repo.Reset(ResetMode.Hard);
                            repo.RemoveUntrackedFiles();
                        });

                    // Without conflicts the result is false. With conflicts the result is whether
                    // the project file is among them, so conflicts only in other files also give
                    // false.
                    return cherryPickResult.Status != CherryPickStatus.Conflicts ? NewResult.Ok(false) : IsProjectFileConflicted(workingDirectory);
                }
                catch (LibGit2SharpException exception)
                {
                    return NewResult.Error(gitExceptionHandler.HandleException(exception, "Failed to cherry pick changes", Option.None));
                }
            });
        }

        /// <summary>
        /// Lists the tags that point to commits, each with the first local branch containing that
        /// commit and the metadata read from its note.
        /// </summary>
        public Result<IEnumerable<RevTag>, VersionControlError> GetTags(string workingDirectory, IGitRepositoryService gitRepositoryService)
        {
            return Execute<IEnumerable<RevTag>>(workingDirectory, repo =>
            {
                try
                {
                    var branches = repo.Branches.ToList();
                    // PeeledTarget resolves annotated tags to the object they point to; tags on
                    // trees or blobs are dropped.
                    var tags = repo.Tags.Where(t => t.PeeledTarget is Commit);
                    var revTags = new List<RevTag>();
                    var remoteHeadRef = TryGetRemoteHeadReference(repo);

                    foreach (var tag in tags)
                    {
                        // The first local branch whose history contains the tagged commit is used.
                        // Tags on commits that no local branch contains are skipped.
                        var branch = branches.FirstOrDefault(b => !b.IsRemote && b.Commits.Any(c => c.Sha == tag.PeeledTarget.Sha));
                        if (branch == null)
                        {
                            continue;
                        }

                        // A branch counts as the default when the remote HEAD targets its upstream
                        // reference.
                        var isDefaultBranch = remoteHeadRef.TryGetValue(out var remoteHead) && remoteHead.Target == branch.TrackedBranch?.Reference;
                        var noteResult = gitRepositoryService.ReadObjectNotes(workingDirectory, tag.PeeledTarget.Sha);
                        // A note that cannot be read is treated as empty, so the metadata is then
                        // parsed from an empty string.
                        var note = noteResult.IsOk ? noteResult.OkValue : string.Empty;

                        revTags.Add(new RevTag(
                            version: new MdaVersion(tag.FriendlyName),
                            branch: this.gitBranchFactory.CreateWorkingBranch(branch.CanonicalName, isDefaultBranch).OkValue,
                            commit: new GitCommitInfo((Commit)tag.PeeledTarget, RevisionMetadataManager.FromJson(note), Array.Empty<TreeEntryChanges>())));
                    }

                    return NewResult.Ok(revTags.AsEnumerable());
                }
                catch (LibGit2SharpException ex)
                {
                    return NewResult.Error(gitExceptionHandler.HandleException(ex, "Failed to retrieve tags.", Option.None));
                }
            });
        }

        /// <summary>
        /// Returns the revision of the newest commit, in HEAD's log order, whose tree contains the
        /// file.
        /// </summary>
        public Result<VersionedFileInfo, VersionControlError> GetFileInfo(string filePath)
        {
            var root = LibGit2Sharp.Repository.Discover(filePath).ThrowIfNull();
            var relativeFilePath = GitUtils.GetRelativeFilePath(filePath, root);
            using var repo = new LibGit2Sharp.Repository(root);
            // Commits are walked from HEAD, so the first match is the most recent commit holding
            // that path, not necessarily the one that last modified it. Exceptions are not caught
            // in this method.
            var commit = repo.Commits.FirstOrDefault(c => c.Tree[relativeFilePath] != null);
            if (commit == null)
            {
                return NewResult.Error((VersionControlError)new NoVersionedFileInfoError($"Could not retrieve the versioned file info for {relativeFilePath}."));
            }

            return NewResult.Ok(new VersionedFileInfo(Revision.Hash(commit.Sha)));
        }

        /// <summary>
        /// Writes the HEAD version of a versioned file or folder to a destination path, recursing
        /// through folders.
        /// </summary>
        public Result<Nothing, VersionControlError> WriteBaseFile(string versionedFilePath, string destinationPath)
        {
            void WriteFileOrDirectory(GitObject gitObject, string writeIntoPath)
            {
                // Only trees and blobs are written; other kinds of tree entries fall through the
                // switch and are skipped.
                switch (gitObject)
                {
                    case Tree tree:
                    {
                        // create the directory if it does not exist yet
                        fileSystem.CreateDirectory(writeIntoPath);

                        // and write files into it
                        foreach (TreeEntry treeEntry in tree)
                        {
                            // Each child is written under its own file name inside the current
                            // target folder, so the folder structure is rebuilt beneath
                            // destinationPath.
                            WriteFileOrDirectory(treeEntry.Target, Path.Combine(writeIntoPath, Path.GetFileName(treeEntry.Path)));
                        }

                        break;
                    }
                    case Blob blob:
                    {
                        // create a file in place and WRITE the content
                        using Stream fileStream = fileSystem.OpenNewFileForWriting(writeIntoPath);
                        
                        // The blob content is streamed, so large files are never held fully in
                        // memory.
                        blob.GetContentStream().CopyTo(fileStream);
                        break;
                    }
                }
            }

            try
            {
                // Discover looks upward from the path for a repository and gives null when there
                // is none, which ThrowIfNull turns into an exception caught below.
                var root = LibGit2Sharp.Repository.Discover(versionedFilePath).ThrowIfNull();
                var relativeFilePath = GitUtils.GetRelativeFilePath(versionedFilePath, root);

                using var repo = new LibGit2Sharp.Repository(root);
                // A path missing from HEAD gives a null entry, and the resulting exception becomes
                // an error result.
                WriteFileOrDirectory(repo.Head[relativeFilePath].Target, destinationPath);
                return NewResult.Ok();
            }
            catch (Exception exception)
            {
                return NewResult.Error(new VersionControlError(exception));
            }
        }

        /// <summary>
        /// True when the single file differs from HEAD in the index or working directory.
        /// </summary>
        public Result<bool, VersionControlError> HasChangesByFilePath(string filePath)
        {
            try
            {
                var root = LibGit2Sharp.Repository.Discover(filePath).ThrowIfNull();
                var relativeFilePath = GitUtils.GetRelativeFilePath(filePath, root);
                using var repo = new LibGit2Sharp.Repository(root);
                // The path spec limits the status scan to that one file, and unaltered entries are
                // left out of the result.
                return NewResult.Ok(repo.RetrieveStatus(new StatusOptions() { PathSpec = new[] { relativeFilePath }, IncludeUnaltered = false }).IsDirty);
            }
            catch (Exception exception)
            {
                return NewResult.Error(new VersionControlError(exception));
            }
        }

        /// <summary>
        /// Builds a branch object flagged as main line when it or its upstream is the default
        /// reference, and sets LastChanged from its tip commit.
        /// </summary>
        private ILocalGitBranch GetBranchWithLastCommitDate(Branch branch, string defaultBranchRef)
        {
            // An empty default reference never equals a canonical name, so with no known default
            // nothing is the main line.
            var isMainLine = branch.CanonicalName == defaultBranchRef || branch.UpstreamBranchCanonicalName == defaultBranchRef;
            Result<ILocalGitBranch, VersionControlError> localBranchResult = this.gitBranchFactory.CreateBranch(branch.CanonicalName, isMainLine);
            if (localBranchResult.IsError(out var error))
            {
                throw new VersionControlException("Can't make a remote branch: " + error.ErrorMessage + "'");
            }

            // The committer time, not the author time, is converted to local time. A branch
            // without a tip throws here.
            localBranchResult.OkValue.LastChanged = branch.Tip.Committer.When.LocalDateTime;

            return localBranchResult.OkValue;
        }

        /// <summary>
        /// Diffs a commit against each parent and drops duplicate path-and-object pairs, so a merge
        /// commit does not list the same change twice. A root commit has no parents and gives an
        /// empty list.
        /// </summary>
        private List<TreeEntryChanges> RetriveTreeChanges(IRepository repo, Commit commit)
        {
            return commit.Parents
                .SelectMany(parent => repo.Diff.Compare<TreeChanges>(parent.Tree, commit.Tree))
                .DistinctBy(x => new { x.Path, x.Oid })
                .ToList();
        }

        /// <summary>
        /// Finds a branch by canonical name and throws VersionControlException instead of returning
        /// null.
        /// </summary>
        private Branch FindBranch(IRepository repo, IGitBranch branch)
        {
            var fb = repo.Branches.SingleOrDefault(b => b.CanonicalName == branch.CanonicalName);
            return fb ?? throw new VersionControlException($"Branch '{branch}' could not be found.");
        }

        /// <summary>
        /// All three rebase operation kinds map to Rebasing, so this covers each of them.
        /// </summary>
        public static bool IsRebasing(IRepository repo) => GetRepositoryStatus(repo) == GitRepositoryStatus.Rebasing;

        /// <summary>
        /// Refreshes a state object in place, using the project directory the state itself holds.
        /// </summary>
        public Result<Nothing, VersionControlError> UpdateRebaseState(IRebaseState state)
        {
            return UpdateRebaseState(state, state.ProjectDirectory);
        }

        /// <summary>
        /// Reads only the rebase folder's files and opens no repository. A missing file or folder
        /// ends in an error result.
        /// </summary>
        public Result<IShortRebaseState, VersionControlError> GetShortRebaseState(string workingDirectory)
        {
            try
            {
                var rebaseFolder = gitFolderUtils.GetGitRebaseMergeDirectory(workingDirectory);
                // A fresh state object is filled from the folder; the null argument is passed to
                // RevRebaseState as it stands.
                var state = new RevRebaseState(null);
                FillWithDataFromFiles(state, rebaseFolder);
                return NewResult.Ok((IShortRebaseState)state);
            }
            catch (Exception ex)
            {
                return NewResult.Error(new VersionControlError(ex));
            }
        }

        /// <summary>
        /// Builds a new rebase state for the directory. Outside a rebase the state is reset rather
        /// than filled.
        /// </summary>
        public Result<IRebaseState, VersionControlError> GetRebaseState(string workingDirectory)
        {
            var rebaseState = new RevRebaseState(null);
            var result = UpdateRebaseState(rebaseState, workingDirectory);
            if (result.IsError)
            {
                return result.ErrorValue.AsResultOf("determine rebase state");
            }

            return NewResult.Ok((IRebaseState)rebaseState);
        }

        /// <summary>
        /// Fills or resets a rebase state from the repository at projectDirectory.
        /// </summary>
        private Result<Nothing, VersionControlError> UpdateRebaseState(IRebaseState state, string projectDirectory)
        {
            return Execute<Nothing>(projectDirectory, repo =>
            {
                if (IsRebasing(repo))
                {
                    // Any remaining index conflict marks the rebase step as a conflict; zero
                    // conflicts mark it as a success.
                    var conflictsCount = repo.Index.Conflicts.Count();
                    state.Status = conflictsCount > 0 ? RebaseStatus.Conflict : RebaseStatus.Success;

                    // This opens a second repository handle for the same directory while the outer
                    // one is still open.
                    var isProjectFileConflicted = IsProjectFileConflicted(projectDirectory);
                    if (isProjectFileConflicted.IsError(out var error))
                    {
                        return error.AsResultOf("determine whether the project file is in conflict state");
                    }

                    state.SetIsProjectFileConflicted(isProjectFileConflicted.OkValue);
                    state.ConflictsCount = conflictsCount;

                    var rebaseFolder = gitFolderUtils.GetGitRebaseMergeDirectory(projectDirectory);
                    // Step counters and SHA are read from the rebase folder only when it exists;
                    // otherwise they keep their earlier values.
                    if (fileSystem.DirectoryExists(rebaseFolder))
                    {
                        FillWithDataFromFiles(state, rebaseFolder);
                    }

                    // When the folder gave no step message, the repository's prepared message, if
                    // any, is used instead.
                    if (string.IsNullOrWhiteSpace(state.CurrentCommitMessage) && !string.IsNullOrWhiteSpace(repo.Info.Message))
                    {
                        state.CurrentCommitMessage = repo.Info.Message;
                    }
                }
                else
                {
                    // Outside a rebase, Reset clears whatever a previous update left in the state.
                    state.Reset();
                }

                return NewResult.Ok();
            });
        }

        /// <summary>
        /// Reads the name of the branch being rebased from the rebase folder, inside
        /// fileSystem.WithAllowedPath for that folder.
        /// </summary>
        public Result<string, VersionControlError> GetRebaseHeadName(string workingDirectory)
        {
            string rebaseFolder;
            try
            {
                rebaseFolder = gitFolderUtils.GetGitRebaseMergeDirectory(workingDirectory);
                return NewResult.Ok(fileSystem.WithAllowedPath(rebaseFolder, () => gitFolderUtils.GetRebaseHeadName(rebaseFolder)));
            }
            catch (Exception ex)
            {
                return NewResult.Error(new VersionControlError(ex));
            }
        }

        /// <summary>
        /// Copies step counts, current SHA, message and head name from the rebase folder files into
        /// the state. An exception part-way leaves the earlier fields already assigned.
        /// </summary>
        private void FillWithDataFromFiles(IRebaseState state, string rebaseFolder)
        {
            fileSystem.WithAllowedPath(rebaseFolder, () =>
            {
                state.TotalStepCount = gitFolderUtils.GetRebaseTotalSteps(rebaseFolder);
                state.CurrentStepIndex = gitFolderUtils.GetRebaseCurrentStepIndex(rebaseFolder);
                state.CurrentStepSHA = gitFolderUtils.GetRebaseCurrentStepSHA(rebaseFolder);
                state.CurrentCommitMessage = gitFolderUtils.GetRebaseCurrentStepMessage(rebaseFolder);
                state.HeadName = gitFolderUtils.GetRebaseHeadName(rebaseFolder);
            });
        }

        /// <summary>
        /// Pushes refspecs to the given remote and records the outcome on an analytics scope.
        /// </summary>
        public Result<Nothing, VersionControlError> Push(string workingDirectory, Remote remote, IReadOnlyList<string> refSpec)
        {
            return Execute<Nothing>(workingDirectory, repo =>
            {
                // The result starts as Ok and can be replaced by the status-error callback or the
                // team-server handler before it is returned.
                var result = (Result<Nothing, VersionControlError>)NewResult.Ok();
                var pushScope = analyticScopeFactory.OpenPushActionScope(GitVersionControlClient.LibGit2);
                try
                {
                    // OnPushStatusError runs when the server rejects a single reference even
                    // though Push does not throw, so the rejection reaches the caller only through
                    // the captured result.
                    var pushOptions = new PushOptions
                    {
                        CredentialsProvider = gitAuthenticationManager.CreateCredentialsProvider(),
                        CertificateCheck = gitNetworkUtils.CertificateCheckHandler,
                        OnPushStatusError = error => result = NewResult.Error((VersionControlError)new PushError("Pushing to remote has failed.", $"{error.Message}{Environment.NewLine}Reference: {error.Reference}")),
                    };
                    var proxyOptions = gitNetworkUtils.CreateProxyOptions(remote.PushUrl);
                    pushOptions.ProxyOptions.CopyFrom(proxyOptions);
                    repo.Network.Push(remote, refSpec, pushOptions);
                    // Success is recorded once Push returns, even when a reference was rejected
                    // through the callback.
                    pushScope.AcceptSuccess();
                }
                catch (LibGit2SharpException exception)
                {
                    pushScope.AcceptFailure(error: exception);
                    return NewResult.Error(gitExceptionHandler.HandleException(exception, "Pushing to remote from LibGit2 has failed.", remote?.PushUrl));
                }
                catch (TeamServerRepositoryServiceException exception)
                {
                    pushScope.AcceptFailure(error: exception);
                    // Unlike the LibGit2 branch, this one assigns the result and falls through to
                    // the final return.
                    result = NewResult.Error((VersionControlError)new TeamServerUnavailableError(exception));
                }

                return result;
            });
        }

        /// <summary>
        /// Writes the base and theirs versions of the conflicted project file into their conflict
        /// folders and returns the paths. Existing copies are reused unless overwriteIfExist is
        /// set.
        /// </summary>
        public Result<MergeSpecificFilePaths, VersionControlError> SaveConflictingMprs(string projectFilePath, IGitRepositoryService gitRepositoryService, bool overwriteIfExist = false)
        {
            var workingDirectory = Path.GetDirectoryName(projectFilePath).ThrowIfNull();
            return Execute<MergeSpecificFilePaths>(workingDirectory, repo =>
            {
                // The index stores conflicts by paths relative to the repository root, so the
                // project path is made relative first.
                var relativeProjectFilePath = PathUtil.ToRelativePath(projectFilePath, workingDirectory);
                var conflict = repo.Index.Conflicts[relativeProjectFilePath];
                if (conflict == null)
                {
                    LoggerUtil.Error(logger, "Cannot get conflict on MPR file");
                    return NewResult.Error(new VersionControlError("Cannot get conflict on MPR file"));
                }

                // The ancestor and theirs stages are looked up as blobs. If either lookup gives
                // null, the conflict is reported with the same error used for empty blobs.
                var ancestorBlob = repo.Lookup<Blob>(conflict.Ancestor.Id);
                var theirsBlob = repo.Lookup<Blob>(conflict.Theirs.Id);

                if (ancestorBlob == null || theirsBlob == null)
                {
                    return IgnoreMprConflictError();
                }

                var mprFilePaths = GitUtils.GetConflictedMprsFilePaths(projectFilePath);
                // Reuse needs both copies to exist; if only one exists, both are written again.
                var fileExists = File.Exists(mprFilePaths.BaseFilePath) && File.Exists(mprFilePaths.TheirsFilePath);

                if (!overwriteIfExist && fileExists)
                {
                    return NewResult.Ok(mprFilePaths);
                }

                // Each conflict folder is deleted and recreated empty, so earlier copies and
                // anything else in it are removed before writing.
                var baseMessageResult = CreateConflictingMprDirectory(mprFilePaths.BaseFilePath);
                if (baseMessageResult.IsError)
                {
                    return NewResult.Error(baseMessageResult.ErrorValue);
                }

                var theirsMessageResult = CreateConflictingMprDirectory(mprFilePaths.TheirsFilePath);
                if (theirsMessageResult.IsError)
                {
                    return NewResult.Error(theirsMessageResult.ErrorValue);
                }

                var mprBaseBlobResult = SaveBlobIntoFile(fileSystem, ancestorBlob, mprFilePaths.BaseFilePath);
                if (mprBaseBlobResult.IsError)
                {
                    return NewResult.Error(mprBaseBlobResult.ErrorValue);
                }

                var mprTheirsBlobResult = SaveBlobIntoFile(fileSystem, theirsBlob, mprFilePaths.TheirsFilePath);
                if (mprTheirsBlobResult.IsError)
                {
                    return NewResult.Error(mprTheirsBlobResult.ErrorValue);
                }

                // The copies are written first, and then an empty base or theirs version stops the
                // process with an error.
                if (ancestorBlob.Size is 0 || theirsBlob.Size is 0)
                {
                    return IgnoreMprConflictError();
                }

                // Depending on the database formats, the plain copies may now be replaced by full
                // copies rebuilt from their commits.
                return UpdateMprsAccordingDatabaseFormat(gitRepositoryService, workingDirectory, mprFilePaths);
            });
        }

        /// <summary>
        /// Builds base, mine and theirs copies of a model file, each from its own revision, in the
        /// three conflict folders.
        /// </summary>
        public Result<MergeSpecificFilePaths, VersionControlError> SaveMprsFor(string workingDirectory, string mprFileName, string baseRevision, string mineRevision, string theirsRevision,
            IGitRepositoryService gitRepositoryService)
        {
            var conflictingMprsDirectoryPaths = GitUtils.GetConflictingMprsDirectoryPaths(workingDirectory);
            var mprFilePaths = new MergeSpecificFilePaths(Path.Combine(conflictingMprsDirectoryPaths.BaseDirectoryPath, mprFileName),
                Path.Combine(conflictingMprsDirectoryPaths.MineDirectoryPath, mprFileName), Path.Combine(conflictingMprsDirectoryPaths.TheirsDirectoryPath, mprFileName));

            // The copies are built in order base, mine, theirs, and the first failure stops the
            // rest. Each GetCopyByCommit call clears its own folder first.
            var result = GetCopyByCommit(gitRepositoryService, workingDirectory, mprFilePaths.BaseFilePath, baseRevision);
            if (result.IsError)
            {
                return NewResult.Error(result.ErrorValue);
            }

            result = GetCopyByCommit(gitRepositoryService, workingDirectory, mprFilePaths.MineFilePath, mineRevision);
            if (result.IsError)
            {
                return NewResult.Error(result.ErrorValue);
            }

            result = GetCopyByCommit(gitRepositoryService, workingDirectory, mprFilePaths.TheirsFilePath, theirsRevision);
            if (result.IsError)
            {
                return NewResult.Error(result.ErrorValue);
            }

            return NewResult.Ok(mprFilePaths);
        }   

        /// <summary>
        /// When base and theirs both use the DravoVio format, the plain blob copies are enough. In
        /// any other case the model is stored with separate unit contents, so base and theirs are
        /// rebuilt from their commits through worktrees and the mine contents are brought into a
        /// matching state.
        /// </summary>
        private Result<MergeSpecificFilePaths, VersionControlError> UpdateMprsAccordingDatabaseFormat(IGitRepositoryService gitRepositoryService, string workingDirectory, MergeSpecificFilePaths mprFilePaths)
        {
            // Metadata is read from the three copy paths to learn the database format of each
            // version.
            var retrievedBaseMetadata = metadataRetriever.RetrieveMetadata(mprFilePaths.BaseFilePath);
            var retrievedTheirsMetadata = metadataRetriever.RetrieveMetadata(mprFilePaths.TheirsFilePath);
            var retrievedMineMetadata = metadataRetriever.RetrieveMetadata(mprFilePaths.MineFilePath);
            // If any of the three cannot be read, the whole step fails, even when the formats
            // would not matter.
            if (retrievedBaseMetadata.Failed || retrievedTheirsMetadata.Failed || retrievedMineMetadata.Failed)
            {
                return NewResult.Error(new VersionControlError(Zenranix.Modeler.Properties.Resources.CouldNotRetrieveMetadata));
            }

            var baseFileMetadata = retrievedBaseMetadata.Value;
            var theirsFileMetadata = retrievedTheirsMetadata.Value;
            var MineFileMetadata = retrievedMineMetadata.Value;
            logger.Log(LogLevel.Info, $"MPR Conflict happened for the following MPR format: " +
                                      $"base - {baseFileMetadata.DatabaseFormat}, ours - {MineFileMetadata.DatabaseFormat}, theirs - {theirsFileMetadata.DatabaseFormat}");

            // Only both base and theirs being DravoVio allows keeping the blob copies as they are;
            // the mine format does not matter for this decision.
            if (baseFileMetadata.DatabaseFormat == DatabaseFormat.DravoVio && theirsFileMetadata.DatabaseFormat == DatabaseFormat.DravoVio)
            {
                return NewResult.Ok(mprFilePaths);
            }

            // The theirs commit depends on the operation in progress: the current rebase step, the
            // merge head, the cherry-pick head or the parent of the revert head.
            var theirsShaMaybe = GetTheirsSha(workingDirectory);
            if (!theirsShaMaybe.HasValue)
            {
                return NewResult.Error(new VersionControlError("Could not retrieve theirs commit SHA"));
            }

            var updatedResult = UpdateConflictedMpr(gitRepositoryService, workingDirectory, mprFilePaths.TheirsFilePath, theirsFileMetadata, theirsShaMaybe.Value);
            if (updatedResult.IsError)
            {
                return NewResult.Error(updatedResult.ErrorValue);
            }

            // The base is worked out from HEAD and the theirs SHA, so theirs has to be known
            // first. For a rebase with step SHA abc, the base is "abc^".
            var baseShasResult = GetBase(gitRepositoryService, workingDirectory, "HEAD", theirsShaMaybe.Value);
            if (baseShasResult.IsError)
            {
                return NewResult.Error(baseShasResult.ErrorValue);
            }

            // An empty base, as for an unknown operation, is an error, since no commit could be
            // checked out.
            if (string.IsNullOrEmpty(baseShasResult.OkValue))
            {
                return NewResult.Error(new VersionControlError("Could not retrieve base commit SHA"));
            }
            
            // The base copy is rebuilt only when its format is not DravoVio, just as for theirs.
            updatedResult = UpdateConflictedMpr(gitRepositoryService, workingDirectory, mprFilePaths.BaseFilePath, baseFileMetadata, baseShasResult.OkValue);
            if (updatedResult.IsError)
            {
                return NewResult.Error(updatedResult.ErrorValue);
            }

            // The mine side lives in the working directory itself, so its unit contents are
            // restored or cleaned in place rather than copied.
            updatedResult = UpdateMineMpr(gitRepositoryService, MineFileMetadata, workingDirectory);
            if (updatedResult.IsError)
            {
                return NewResult.Error(updatedResult.ErrorValue);
            }
            
            return NewResult.Ok(mprFilePaths);
        }

        /// <summary>
        /// For a mine model that is not DravoVio, the unit contents directory is restored to HEAD.
        /// For DravoVio, which keeps no unit contents, any leftover directory is deleted and the
        /// deletion is staged so it does not stay in the index.
        /// </summary>
        private Result<Nothing, VersionControlError> UpdateMineMpr(IGitRepositoryService gitRepositoryService, Metadata currentMetadata, string workingDirectory)
        {
            // The mine unit contents live in "mprcontents" directly under the working directory.
            var mineUnitContentDirectory = Path.Combine(workingDirectory, "mprcontents");
            if (currentMetadata.DatabaseFormat != DatabaseFormat.DravoVio)
            {
                return RestoreUnitContentDirectoryInHeadState(gitRepositoryService, workingDirectory, mineUnitContentDirectory);
            }

            return DeleteUnitContentDirectoryAndStageChange(gitRepositoryService, workingDirectory, mineUnitContentDirectory);
        }

        /// <summary>
        /// Brings the unit contents folder back to its HEAD state.
        /// </summary>
        private Result<Nothing, VersionControlError> RestoreUnitContentDirectoryInHeadState(IGitRepositoryService gitRepositoryService, string workingDirectory, string unitContentDirectory)
        {
            var checkoutResult = CheckoutMprUnitContents(gitRepositoryService, "HEAD", workingDirectory, unitContentDirectory);

            if (checkoutResult.IsError)
            {
                return checkoutResult.ErrorValue.AsResultOf(SAVING_CONFLICTING_MPRS_MINE_VERSION);
            }

            return NewResult.Ok();
        }

        /// <summary>
        /// Deletes a leftover unit contents folder and stages that deletion; a missing folder needs
        /// nothing and returns Ok.
        /// </summary>
        private Result<Nothing, VersionControlError> DeleteUnitContentDirectoryAndStageChange(IGitRepositoryService gitRepositoryService, string workingDirectory, string unitContentDirectory)
        {
            if (!fileSystem.DirectoryExists(unitContentDirectory))
            {
                return NewResult.Ok();
            }

            var deletionResult = DeleteDirectory(unitContentDirectory);
            if (deletionResult.IsError)
            {
                return deletionResult;
            }

            // Staging the folder with a "*" pattern records the removal of every file that was in
            // it.
            return gitRepositoryService.Stage(workingDirectory, Path.Combine(unitContentDirectory, "*"));
        }
        
        /// <summary>
        /// Only copies whose format is not DravoVio are rebuilt from the commit; a DravoVio copy is
        /// already complete as a blob.
        /// </summary>
        private Result<Nothing, VersionControlError> UpdateConflictedMpr(IGitRepositoryService gitRepositoryService, string workingDirectory, string conflictedMprFilePath, Metadata metadata, string commit)
        {
            if (metadata.DatabaseFormat != DatabaseFormat.DravoVio)
            {
                return GetCopyByCommit(gitRepositoryService, workingDirectory, conflictedMprFilePath, commit);
            }

            return NewResult.Ok();
        }

        /// <summary>
        /// Rebuilds one conflict copy: the copy's folder is cleared and checked out as a worktree
        /// at the commit, then the model file is checked out again, and when it uses the
        /// DravoVioContents format its "mprcontents" folder is checked out as well. The folder
        /// holding mprFilePath is deleted first, so it must hold nothing else that is needed.
        /// </summary>
        private Result<Nothing, VersionControlError> GetCopyByCommit(IGitRepositoryService gitRepositoryService, string workingDirectory, string mprFilePath, string commit)
        {
            try
            {
                // The folder holding the copy doubles as the worktree location, so its whole
                // contents are replaced.
                var mprTemporaryDirectory = Path.GetDirectoryName(mprFilePath);
                // The old folder is removed before the worktree is added at that path.
                var deletionResult = DeleteDirectory(mprTemporaryDirectory);
                if (deletionResult.IsError)
                {
                    return deletionResult;
                }

                // The worktree is checked out at the commit into the folder that will hold the
                // copy; a failure is returned unchanged.
                var worktreeCheckoutResult = gitRepositoryService.WorktreeAddOrRewrite(workingDirectory, mprTemporaryDirectory, commit, true);
                if (worktreeCheckoutResult.IsError)
                {
                    return worktreeCheckoutResult;
                }

                // The model file is removed and checked out again from the commit, replacing the
                // blob copy written earlier.
                var mprCheckoutResult = CheckoutMprFile(gitRepositoryService, commit, mprTemporaryDirectory, mprFilePath);
                if (mprCheckoutResult.IsError)
                {
                    return mprCheckoutResult;
                }
               
                // The format is read from the freshly checked-out file. If the read fails, the
                // result is still Ok and the unit contents are not checked out.
                var retrieveResult = metadataRetriever.RetrieveMetadata(mprFilePath);
                if (retrieveResult.Successful && retrieveResult.Value.DatabaseFormat == DatabaseFormat.DravoVioContents)
                {
                    var unitContentDirectory = Path.Combine(mprTemporaryDirectory, "mprcontents");
                    return CheckoutMprUnitContents(gitRepositoryService, commit, mprTemporaryDirectory, unitContentDirectory);
                }

                return NewResult.Ok();
            }
            catch (Exception exception)
            {
                return NewResult.Error(new VersionControlError(exception));
            }
        }

        /// <summary>
        /// Checks out a unit contents folder at a commit, deleting it first so no file absent from
        /// that commit is left behind.
        /// </summary>
        private Result<Nothing, VersionControlError> CheckoutMprUnitContents(IGitRepositoryService gitRepositoryService, string commit, string workingDirectory, string unitContentDirectory)
        {
            var deletionResult = DeleteDirectory(unitContentDirectory);
            if (deletionResult.IsError)
            {
                return deletionResult;
            }
            
            var checkoutResult = gitRepositoryService.Checkout(workingDirectory, commit, unitContentDirectory);
            if (checkoutResult.IsError)
            {
                return  NewResult.Error(checkoutResult.ErrorValue);
            }

            return NewResult.Ok();
        }

        /// <summary>
        /// Deletes the file and checks it out again at the commit, so its content matches that
        /// commit exactly.
        /// </summary>
        private Result<Nothing, VersionControlError> CheckoutMprFile(IGitRepositoryService gitRepositoryService, string commit, string workingDirectory, string mprFilePath)
        {
            var deletionResult = DeleteFile(fileSystem, mprFilePath);
            if (deletionResult.IsError)
            {
                return deletionResult;
            }
            
            var checkoutResult = gitRepositoryService.Checkout(workingDirectory, commit, mprFilePath);
            if (checkoutResult.IsError)
            {
                return NewResult.Error(checkoutResult.ErrorValue);
            }
            
            return NewResult.Ok();
        }

        /// <summary>
        /// Writes a blob's content to a file, removing any existing file first so nothing of the
        /// old content remains.
        /// </summary>
        private static Result<Nothing, VersionControlError> SaveBlobIntoFile(IFileSystem fileSystem, Blob blob, string filePath)
        {
            var deletionResult = DeleteFile(fileSystem, filePath);
            if (deletionResult.IsError)
            {
                return deletionResult;
            }
            
            try
            {
                // The stream is opened and copied inside fileSystem.WithAllowedPath for the file,
                // and closed before that call returns.
                fileSystem.WithAllowedPath(filePath, () =>
                {
                    using Stream fileStream = fileSystem.OpenNewFileForWriting(filePath);
                    blob.GetContentStream().CopyTo(fileStream);
                });
                return NewResult.Ok();
            }
            catch (Exception exception)
            {
                return NewResult.Error(new VersionControlError(exception));
            }
        }

        /// <summary>
        /// Deletes the folder that will hold a conflict copy and recreates it empty, so anything
        /// previously in it is lost.
        /// </summary>
        private Result<Nothing, VersionControlError> CreateConflictingMprDirectory(string mprFilePath)
        {
            var directoryPath = Path.GetDirectoryName(mprFilePath).ThrowIfNull();
            var deletionResult = DeleteDirectory(directoryPath);
            if (deletionResult.IsError)
            {
                return deletionResult;
            }

            try
            {
                fileSystem.CreateDirectory(directoryPath);
                
                return NewResult.Ok();
            }
            catch (Exception e)
            {
                return NewResult.Error(new VersionControlError(e));
            }
        }

        /// <summary>
        /// Deletes a file through fileSystem.WithAllowedPath. A missing file counts as success, and
        /// any exception becomes an error.
        /// </summary>
        private static Result<Nothing, VersionControlError> DeleteFile(IFileSystem fileSystem, string filePath)
        {
            try
            {
                if (fileSystem.FileExists(filePath))
                {
                    fileSystem.WithAllowedPath(filePath, () => { fileSystem.DeleteFile(filePath); });   
                }
                
                return NewResult.Ok();
            }
            catch (Exception e)
            {
                return NewResult.Error(new VersionControlError(e));
            }
        }

        /// <summary>
        /// Deletes a folder through fileSystem.WithAllowedPath. A missing folder counts as success,
        /// and any exception becomes an error.
        /// </summary>
        private Result<Nothing, VersionControlError> DeleteDirectory(string directory)
        {
            try
            {
                if (fileSystem.DirectoryExists(directory))
                {
                    fileSystem.WithAllowedPath(directory, () => { fileSystem.DeleteDirectory(directory);});    
                }

                return NewResult.Ok();
            }
            catch (Exception error)
            {
                return NewResult.Error(new VersionControlError(error));
            }
        }
        
        /// <summary>
        /// Opens the repository, runs the command and disposes the repository when it returns.
        /// Results must therefore be built before returning, not as lazy queries.
        /// </summary>
        private Result<T, VersionControlError> Execute<T>(string workingDirectory, Func<LibGit2Sharp.Repository, Result<T, VersionControlError>> command)
        {
            // The argument check runs before the try, so its failure is not turned into an error
            // result.
            Validate.ArgumentNotNull(workingDirectory, nameof(workingDirectory));
            try
            {
                // A path that is not a repository makes the constructor throw, which comes back as
                // a generic error.
                using var repo = new LibGit2Sharp.Repository(workingDirectory);
                return command.Invoke(repo);
            }
            catch (Exception exception)
            {
                return NewResult.Error(new VersionControlError(exception));
            }
        }

        /// <summary>
        /// Action form of Execute: Ok when the command completes, and an error for any exception.
        /// </summary>
        private Result<Nothing, VersionControlError> Execute(string workingDirectory, Action<LibGit2Sharp.Repository> command)
        {
            Validate.ArgumentNotNull(workingDirectory, nameof(workingDirectory));
            try
            {
                using var repo = new LibGit2Sharp.Repository(workingDirectory);
                command.Invoke(repo);
                return NewResult.Ok();
            }
            catch (Exception exception)
            {
                return NewResult.Error(new VersionControlError(exception));
            }
        }

        /// <summary>
        /// Turns one tree change into file-change entries with absolute paths.
        /// </summary>
        private static IEnumerable<FileChange> FromTreeChange(TreeEntryChanges change, string workingDirectory)
        {
            // A rename becomes two entries: the old path flagged as deleted and the new path
            // flagged as added.
            if (change.Status == ChangeKind.Renamed)
            {
                var oldPath = GetFullPath(change.OldPath, workingDirectory);
                var newPath = GetFullPath(change.Path, workingDirectory);
                yield return new FileChange(oldPath, false, false, true);
                yield return new FileChange(newPath, false, true);
            }
            else
            {
                var path = GetFullPath(change.Path, workingDirectory);
                // Untracked files count as added, so new files show up whether or not they are
                // staged.
                var isAdded = change.Status == ChangeKind.Added || change.Status == ChangeKind.Untracked;
                var isDeleted = change.Status == ChangeKind.Deleted;
                var isConflicted = change.Status == ChangeKind.Conflicted;

                yield return new FileChange(path, false, isAdded, isDeleted, isConflicted);
            }
        }

        /// <summary>
        /// Combines and normalises the path, so a relative entry such as "a/b.txt" becomes a full
        /// path under the working directory.
        /// </summary>
        private static string GetFullPath(string pathFromChange, string workingDirectory) => Path.GetFullPath(Path.Combine(workingDirectory, pathFromChange));

        /// <summary>
        /// The NotFound category lets callers tell a missing key apart from a failure while reading
        /// the configuration.
        /// </summary>
        private static VersionControlError ConfigurationKeyIsNotFoundError(string key) => new VersionControlError("Configuration key '" + key + "' is not found", VersionControlError.Category.NotFound);

        /// <summary>
        /// Runs a LibGit2 action and, when it fails because an object is missing locally, fetches
        /// that object and retries. Each missing object is fetched at most once, and a non-matching
        /// error is rethrown.
        /// </summary>
        private TResult Wrap<TResult>(string workingDirectory, IGitRepositoryService gitRepositoryService, Func<TResult> libGit2Action, Action cleanBeforeRetryAction = null)
        {
            // The origin URL is read first, since the missing objects are fetched from it; without
            // it the action is not attempted at all.
            Result<string, VersionControlError> getConfigValueResult = gitRepositoryService.GetConfigValue<string>(workingDirectory, "remote.origin.url");
            if (getConfigValueResult.IsError)
            {
                throw new VersionControlException("Unable to retrieve missing objects: " + getConfigValueResult.ErrorValue.ErrorMessage);
            }

            var missingObjects = new List<string>();
            var remoteUrl = new Uri(getConfigValueResult.OkValue);

            // The loop ends only by returning a result or throwing, which the one-fetch-per-object
            // rule guarantees.
            while (true)
            {
                try
                {
                    return libGit2Action();
                }
                catch (Exception e)
                {
                    // Only exception messages in the object-not-found form lead to a retry.
                    var match = regex.Match(e.Message);
                    if (match.Success)
                    {
                        var sha = match.Groups[shaGroupKey].Value;
                        // Missing the same object twice means the fetch did not help, so the
                        // original exception is rethrown. For example: A missing, fetch A; B
                        // missing, fetch B; A missing again, throw.
                        if (missingObjects.Contains(sha))
                        {
                            LoggerUtil.Warn(logger, "LibGit2 still misses: '" + sha + "' git object.");
                            throw;
                        }

                        LoggerUtil.Warn(logger, "LibGit2 misses: '" + sha + "' git object.");
                        missingObjects.Add(sha);
                        // TryRetrieve throws when the fetch fails, which ends the loop with that
                        // exception.
                        TryRetrieve(sha, workingDirectory, remoteUrl, gitRepositoryService);

                        // Cleanup runs after the fetch and before the next attempt, so the retry
                        // starts from a clean working state.
                        cleanBeforeRetryAction?.Invoke();

                        continue;
                    }

                    LoggerUtil.Trace(logger, "No match for wrapper: '" + e.Message + "'");
                    throw;
                }
            }
        }

        /// <summary>
        /// Fetches one object over the Git command line and records the outcome on a show-action
        /// scope.
        /// </summary>
        private void TryRetrieve(string sha, string workingDirectory, Uri uri, IGitRepositoryService gitRepositoryService)
        {
            // The scope is labelled as a Git CLI action, because the fetch goes through the
            // repository service.
            var scope = this.analyticScopeFactory.OpenShowActionScope(GitVersionControlClient.GitCLI);
            Result<Nothing, VersionControlError> result;
            try
            {
                result = gitRepositoryService.PullObjectBlobs(workingDirectory, sha, uri);
            }
            catch (Exception exception)
            {
                scope.AcceptFailure(exception);
                throw;
            }

            // On success the caller retries the LibGit2 action.
            if (result.IsOk)
            {
                LoggerUtil.Warn(logger, "Retrieval worked, re-attempting LibGit2 action.");
                scope.AcceptSuccess();
                return;
            }

            // An error result is recorded on the scope and then thrown as VersionControlException,
            // so Wrap stops retrying.
            scope.AcceptError(result.ErrorValue);

            LoggerUtil.Warn(logger, "Retrieval failed due to: " + result.ErrorValue.ErrorMessage);
            throw new VersionControlException(result.ErrorValue.ErrorMessage);
        }

        /// <summary>
        /// Maps LibGit2's current operation to the repository status. Operations not listed,
        /// including none, give None.
        /// </summary>
        private static GitRepositoryStatus GetRepositoryStatus(LibGit2Sharp.IRepository repo)
        {
            return repo.Info.CurrentOperation switch
            {
                CurrentOperation.Merge => GitRepositoryStatus.Merging,
                CurrentOperation.Rebase => GitRepositoryStatus.Rebasing,
                CurrentOperation.RebaseInteractive => GitRepositoryStatus.Rebasing,
                CurrentOperation.RebaseMerge => GitRepositoryStatus.Rebasing,
                CurrentOperation.CherryPick => GitRepositoryStatus.CherryPicking,
                CurrentOperation.Revert => GitRepositoryStatus.Reverting,
                _ => GitRepositoryStatus.None
            };
        }

        /// <summary>
        /// Gives the SHA of the incoming side of the operation in progress, or None when the status
        /// cannot be read or there is no supported operation.
        /// </summary>
        public Option<string> GetTheirsSha(string repositoryPath)
        {
            var maybeRepositoryStatus = GetRepositoryStatus(repositoryPath);
            if (maybeRepositoryStatus.IsError)
            {
                return Option.None;
            }

            // For a rebase the current step SHA comes from the rebase folder, and for a revert the
            // revert head gets "^" appended.
            var theirsSha = maybeRepositoryStatus.OkValue switch
            {
                GitRepositoryStatus.Rebasing => GetShortRebaseState(repositoryPath).OkValue.CurrentStepSHA,
                GitRepositoryStatus.Merging => GetMergeHead(repositoryPath),
                GitRepositoryStatus.CherryPicking => GetCherryPickHead(repositoryPath),
                GitRepositoryStatus.Reverting => GetPreviousCommit(GetRevertHead(repositoryPath)),
                _ => null
            };

            return Option.From(theirsSha);
        }

        /// <summary>
        /// Gives the common base for a three-way comparison of the local and theirs commits,
        /// according to the operation in progress.
        /// </summary>
        public Result<string, VersionControlError> GetBase(IGitRepositoryService gitRepositoryService, string workingDirectory, string localCommit, string theirsCommit)
        {
            Validate.StringArgument(workingDirectory, nameof(workingDirectory));

            var statusResult = GetRepositoryStatus(workingDirectory);
            if (statusResult.IsError(out var error))
            {
                return error.AsResultOf("get repository status");
            }

            // A merge asks the service for the merge base. Rebase and cherry-pick use theirs^, a
            // revert uses the revert head itself, and any other status gives an empty string.
            Result<string, VersionControlError> result = statusResult.OkValue switch
            {
                GitRepositoryStatus.Merging => gitRepositoryService.GetMergeBase(workingDirectory, localCommit, theirsCommit),
                GitRepositoryStatus.Rebasing => NewResult.Ok(GetPreviousCommit(theirsCommit)),
                GitRepositoryStatus.CherryPicking => NewResult.Ok(GetPreviousCommit(theirsCommit)),
                GitRepositoryStatus.Reverting => NewResult.Ok(GetRevertHead(workingDirectory)),
                _ => NewResult.Ok(string.Empty)
            };

            return result;
        }

        /// <summary>
        /// The head files are read through gitFolderUtils from the folder that is passed in.
        /// </summary>
        private string GetRevertHead(string repositoryFolder) => gitFolderUtils.GetRevertHead(repositoryFolder);

        private string GetMergeHead(string repositoryFolder) => gitFolderUtils.GetMergeHead(repositoryFolder);

        private string GetCherryPickHead(string repositoryFolder) => gitFolderUtils.GetCherryPickHead(repositoryFolder);

        /// <summary>
        /// Appends "^" to name the first parent, so "abc" becomes "abc^". A blank input gives an
        /// empty string instead of a lone "^".
        /// </summary>
        private static string GetPreviousCommit(string commit) => string.IsNullOrWhiteSpace(commit) ? "": $"{commit}^";

        /// <summary>
        /// Dirty means changes to tracked files in the index or working directory; untracked files
        /// are left out of the check.
        /// </summary>
        internal static bool IsRepositoryDirty(LibGit2Sharp.Repository repository)
        {
            var statusOptions = new StatusOptions
            {
                IncludeUntracked = false,
            };
            return repository.RetrieveStatus(statusOptions).IsDirty;
        }

        /// <summary>
        /// Merges and rebase-merges give Theirs; every other operation, including none, gives Base.
        /// </summary>
        internal static ConflictType GetConflictType(CurrentOperation currentOperation)
        {
            var isMergingOrRebaseMerging = currentOperation == CurrentOperation.Merge || currentOperation == CurrentOperation.RebaseMerge;
            return isMergingOrRebaseMerging ? ConflictType.Theirs : ConflictType.Base;
        }

        /// <summary>
        /// For example, an upstream "origin/feature" with remote "origin" becomes "feature", which
        /// is compared with the branch name. Without an upstream this throws.
        /// </summary>
        internal static bool IsCurrentBranchTrackingBranchOf(IRepository repo, IGitBranch branch)
        {
            return repo.Head.TrackedBranch.FriendlyName.Replace(repo.Head.RemoteName + "/", "") == branch.Name;
        }

        /// <summary>
        /// Shared error for conflicts whose copy cannot be used: a missing ancestor or theirs blob,
        /// or an empty one.
        /// </summary>
        internal static ErrorResult<VersionControlError> IgnoreMprConflictError()
        {
            return NewResult.Error(new VersionControlError(Zenranix.Modeler.Properties.Resources.CouldNotCreateConflictingMprFile));
        }

        /// <summary>
        /// Filters for conflicted paths in FilterFile: only model-related files, only other files,
        /// or all of them.
        /// </summary>
        private enum FileType
        {
            OnlyMprRelated,
            WithoutMprRelated,
            All
        }
    }
}
