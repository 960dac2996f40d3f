/*
 * Adapts a command-line git client to the version-control API: each operation hands its work to
 * the client inside one of four Execute helpers, which turn a missing client into a "Git not
 * found" error and the client's errors into VersionControlError results. The client is created
 * once in the constructor and shared by every call; if creation fails the field stays null and
 * operations return errors instead of running. The helpers that take a working directory also
 * reject a null directory and turn any exception into an error result, while the other two let
 * exceptions escape. Fetch, push and merge report their outcome to an analytics scope, and history
 * filtered by units is read in batches.
 */
namespace Zenranix.Modeler.VersionControl.Git.Services.Repository;

using Zenranix.Common;
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Rebase;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Api.Services;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;
using Zenranix.Modeler.VersionControl.Git.Extensions;
using Zenranix.Modeler.VersionControl.Git.Worktree;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Registered as a service and exposed both as the CLI repository provider and as the fallback
/// provider, so one instance and one client serve both roles.
/// </summary>
[Service]
internal sealed class GitCliRepositoryProvider : IGitCliRepositoryProvider,
    IGitRepositoryFallbackProvider
{
    /// <summary>
    /// Number of commits requested from the client per batch when history is filtered by units; the
    /// filter may leave fewer than this in a returned batch.
    /// </summary>
    private const int HISTORY_BATCH_SIZE = 250;
    /// <summary>
    /// Upper bound on batch iterations in GetBranchHistory; after 500 batches without reaching
    /// maxCommits or the end of history, the method returns an error rather than looping further.
    /// </summary>
    private const int HISTORY_BATCH_MAX_DEPTH = 500;

    /// <summary>
    /// Opens the fetch, push and merge analytics scopes; each scope is opened per call and closed
    /// with a success or error outcome.
    /// </summary>
    private readonly IGitVersionControlAnalyticsScopeFactory analyticsScopeFactory;

    /// <summary>
    /// Null when the factory could not create a client; every Execute helper checks this before
    /// running its delegate, which is why the delegates may use the null-forgiving operator.
    /// </summary>
    private readonly IGitCommandLineClient? client;
    private readonly ILogger logger;

    public GitCliRepositoryProvider(
        IGitCommandLineClientFactory clientFactory,
        IGitVersionControlAnalyticsScopeFactory analyticsScopeFactory,
        ILogManager logManager)
    {
        this.analyticsScopeFactory = analyticsScopeFactory;
        // The logger is set before the client is created because the failure branch below logs
        // through it.
        this.logger = logManager.GetCurrentClassLogger();

        // Creation failure is logged, not thrown, so the service can still be constructed and
        // report "Git not found" per call.
        var result = clientFactory.TryCreate();
        if (result.IsOk(out var v))
        {
            this.client = v!;
        }
        else
        {
            logger.Error($"Unable to create git cli client. {result.ErrorValue.ErrorMessage}");
        }
    }

    public Result<IList<FileChange>, VersionControlError> GetChangesOnDisk(string workingDirectory)
    {
        // The working-directory overload of Execute checks for a null directory and turns any
        // exception thrown by the client into an error result.
        return Execute(workingDirectory, () => client!.GetChangesOnDisk(workingDirectory));
    }

    public Result<Nothing, VersionControlError> Fetch(
        string workingDirectory,
        string remoteName,
        string remoteUrl,
        List<string> fetchRefSpecs,
        bool isAutoFetch)
    {
        // The analytics scope is opened inside the delegate, so when the client is missing or the
        // directory is null no scope is opened at all.
        return Execute<Nothing>(workingDirectory, () =>
        {
            // Only the analytics mode depends on isAutoFetch here; the flag is also passed on to
            // the client unchanged.
            var triggeredMode = isAutoFetch
                ? GitTriggeredMode.Automatic
                : GitTriggeredMode.Manual;

            var analyticsScope =
                analyticsScopeFactory.OpenFetchActionScope(
                    GitVersionControlClient.GitCLI, triggeredMode);

            var result = client!.Fetch(remoteName, remoteUrl, fetchRefSpecs, workingDirectory, isAutoFetch);
            if (result.IsOk)
            {
                // accept success since no exceptions thrown
                analyticsScope.AcceptSuccess();
                return NewResult.Ok(result.OkValue);
            }

            analyticsScope.AcceptError(result.ErrorValue);
            // The client error is cast to VersionControlError so the lambda returns the same error
            // type as the success branch.
            return NewResult.Error((VersionControlError)result.ErrorValue);
        });
    }

    public Result<Nothing, VersionControlError> Checkout(
        string workingDirectory, string branchSpec)
    {
        return Execute(workingDirectory, () =>
            client!.Checkout(workingDirectory, branchSpec));
    }

    public Result<Nothing, VersionControlError> Checkout(
        string workingDirectory, string treeish, string fileOrFolderPath)
    {
        return Execute(workingDirectory, () =>
            client!.Checkout(workingDirectory, treeish, fileOrFolderPath));
    }

    public Result<Nothing, VersionControlError> Restore(
        string workingDirectory, string commitishOrBranchSpec, string fileOrFolderPath)
    {
        return Execute(workingDirectory, () =>
            client!.Restore(workingDirectory, commitishOrBranchSpec, fileOrFolderPath));
    }

    public Result<Nothing, VersionControlError> RemoveFile(string workingDirectory, string fileOrFolderPath)
    {
        return Execute(workingDirectory, () => client!.RemoveFile(workingDirectory, fileOrFolderPath));
    }

    public Result<Nothing, VersionControlError> WorktreeAdd(string workingDirectory, string path, string sha, bool noCheckout = false)
    {
        return Execute(workingDirectory, () => client!.WorktreeAdd(workingDirectory, path, sha, noCheckout));
    }

    public Result<Nothing, VersionControlError> WorktreeRemove(string workingDirectory, string path)
    {
        return Execute(workingDirectory, () => client!.WorktreeRemove(workingDirectory, path));
    }

    public Result<IList<string>, VersionControlError> WorktreeList(string workingDirectory)
    {
        // The explicit type argument selects the overload whose delegate already yields
        // VersionControlError, because the lambda builds its own result.
        return Execute<IList<string>>(workingDirectory, () =>
        {
            var result = client!.WorktreeList(workingDirectory);
            if (result.IsError)
            {
                return NewResult.Error(result.ErrorValue);
            }

            // Only the path of each worktree entry is kept; an empty worktree list becomes an
            // empty list, not an error.
            return NewResult.Ok<IList<string>>(result.OkValue.Select(worktree => worktree.Path).ToList());
        });
    }

    public Result<Nothing, VersionControlError> Add(string workingDirectory, string path)
    {
        return Execute(workingDirectory, () => client!.Add(workingDirectory, path));
    }

    public bool IsMprV2MergeDriverSupported()
    {
        // This overload neither checks a directory nor catches exceptions itself, so the try block
        // here is what turns a throwing client call into an error.
        var result = Execute<bool>(() =>
        {
            try
            {
                return NewResult.Ok(client!.IsMprV2MergeDriverSupported());
            }
            catch (Exception e)
            {
                return NewResult.Error(new VersionControlError(e));
            }
        });

        // Any error, including a missing client, is reported as false, so callers cannot tell
        // "unsupported" from "could not check".
        return result.IsOk && result.OkValue;
    }

    public Result<BranchHistoryResult, VersionControlError> GetBranchHistory(
        string workingDirectory,
        IGitBranch branch,
        Option<HashRevision> startRevision,
        Option<HashRevision> endRevision,
        Option<int> maxCommits,
        HashSet<Guid>? unitIds,
        IGitRepositoryService gitRepositoryService)
    {
        return Execute(workingDirectory, () =>
        {
            // Without units to filter by, or without a commit limit to stop at, the whole request
            // goes to the client in one call and batching is skipped.
            if (unitIds == null || unitIds.Count == 0 || !maxCommits.HasValue)
            {
                return client!.GetBranchHistory(
                    workingDirectory, branch, startRevision, 
                    endRevision, maxCommits, unitIds);
            }

            // Batched git history: We split the git history call into multiple runs
            // so that we can split loading the history and checking whether commits
            // match the selected units into batches. This is done because the git
            // history call seems quite fast, but the check for units is slow. This way
            // we get quicker results in the app, while the results load progresively.
            var commits = new List<ICommitInfo>();
            // if we have a startRevision, we initially set the lastCommitSha to that
            // otherwise we set it to "HEAD"
            string lastCommitSha = startRevision.HasValue ? startRevision.Value.Hash : "HEAD";

            // Worked example with maxCommits 600: batch 0 reads from HEAD and keeps what it gets,
            // say 250; each later batch starts at the last retrieved sha, which the client returns
            // again and which is then removed, so about 249 new commits are added. After three
            // batches the total passes 600 and is trimmed to 600.
            for (int i = 0; i < HISTORY_BATCH_MAX_DEPTH; i++)
            {
                // after the first batch, or if the startRevision is not set, we set it
                // to the last commit sha so that we can continue from there
                var batchStartRevision = i == 0 && startRevision.HasValue
                    ? startRevision
                    : Option.Some(new HashRevision(lastCommitSha));

                // Each batch asks for at most HISTORY_BATCH_SIZE commits while keeping the
                // caller's endRevision and unit filter, so every batch applies the same limits.
                var result = client!.GetBranchHistory(
                    workingDirectory, branch, batchStartRevision,
                    endRevision, Option.Some(HISTORY_BATCH_SIZE), unitIds);
                if (result.IsError)
                {
                    // A failing batch discards the commits gathered so far and returns the
                    // client's error.
                    return result;
                }

                var batch = result.OkValue.Commits.ToList();

                // remove the starting revision, since GetBranchHistory also
                // returns the commit that you do not want in the result set itself
                if (i > 0)
                {
                    batch.RemoveAll(c => c.Revision.ToString() == lastCommitSha);
                }

                commits.AddRange(batch);

                // if the last sha yielded nothing, we have reached the end
                if (result.OkValue.LastCommitShaRetrieved == lastCommitSha)
                {
                    return NewResult.Ok(new BranchHistoryResult(lastCommitSha, commits));
                }
                // The next batch continues from this sha, and the returned BranchHistoryResult
                // carries it so a caller can resume loading from there.
                lastCommitSha = result.OkValue.LastCommitShaRetrieved;

                // check if we have the desired number of commits
                // if we don't have enough, continue with the next round
                if (commits.Count >= maxCommits.Value)
                {
                    // The last batch can overshoot the limit, so the list is cut to exactly
                    // maxCommits; the sha returned is still the last one read, which may lie past
                    // the cut.
                    commits = commits.Take(maxCommits.Value).ToList();
                    return NewResult.Ok(new BranchHistoryResult(lastCommitSha, commits));
                }
            }

            return NewResult.Error(new GitCommandLineClientError("Git history batch limit exceeded"));
        });
    }

    public Result<Nothing, VersionControlError> IsGitRepository(string workingDirectory)
    {
        return Execute<Nothing>(workingDirectory, () =>
        {
            // Only the error matters here; the path found by GetRepositoryPath is discarded.
            var pathResult = GetRepositoryPath(workingDirectory);
            if (pathResult.IsError)
            {
                return NewResult.Error(pathResult.ErrorValue);
            }
            return NewResult.Ok();
        });
    }

    private Result<string, VersionControlError> GetRepositoryPath(string workingDirectory)
    {
        return Execute<string>(workingDirectory, () =>
        {
            // The check only looks for a ".git" directory directly under workingDirectory; no
            // parent directories are searched, and a ".git" entry that is not a directory fails
            // the check.
            var repositoryPath = Path.Combine(workingDirectory, ".git");
            if (!Directory.Exists(repositoryPath))
            {
                return NewResult.Error(new VersionControlError("Invalid repository path '" + repositoryPath + "'"));
            }

            return NewResult.Ok(repositoryPath);
        });
    }

    public Result<Nothing, VersionControlError> UnsetConfigValue(
        string workingDirectory,
        string key)
    {
        return Execute<Nothing>(workingDirectory, () =>
        {
            // The client's error is wrapped by its message alone, so other details the client
            // error carries are not kept.
            var result = client!.UnsetConfigOption(workingDirectory, key);
            if (result.IsError)
            {
                return NewResult.Error(
                    new VersionControlError(result.ErrorValue.ErrorMessage));
            }
            return NewResult.Ok();
        });
    }

    public Result<Nothing, VersionControlError> ConvertToFullClone(string workingDirectory)
    {
        Result<Nothing, VersionControlError> configResult;
        // The two config values are removed in order and the method stops at the first failure;
        // the refetch only runs once both are gone.
        configResult = UnsetConfigValue(workingDirectory, "remote.origin.promisor");
        if (configResult.IsError)
        {
            return configResult;
        }

        configResult = UnsetConfigValue(
            workingDirectory, "remote.origin.partialclonefilter");
        if (configResult.IsError)
        {
            return configResult;
        }

        // This helper has no directory check and no catch, so an exception thrown inside ReFetch
        // propagates to the caller.
        return Execute(() => ReFetch(workingDirectory));
    }

    public Result<Nothing, VersionControlError> ReFetch(string workingDirectory)
    {
        Result<string, GitCommandLineClientError> readConfigResult;
        // The remote URL is read from the local config, so refetching needs an origin remote to be
        // configured.
        readConfigResult = client!.ReadConfigOption(workingDirectory, "remote.origin.url");
        if (readConfigResult.IsError)
        {
            return NewResult.Error(
                new VersionControlError(readConfigResult.ErrorValue.ErrorMessage));
        }

        Result<Nothing, GitCommandLineClientError> refetchResult
            = client.ReFetch(readConfigResult.OkValue, workingDirectory);
        if (refetchResult.IsError)
        {
            return NewResult.Error(
                new VersionControlError(refetchResult.ErrorValue.ErrorMessage));
        }

        return NewResult.Ok();
    }

    public Result<Revision, VersionControlError> GetHeadRevision(string workingDirectory)
    {
        return Execute<Revision>(
            workingDirectory, () =>
            {
                // Only the error message is carried into the VersionControlError; the revision
                // itself is passed through unchanged.
                var gitResult = client!.GetHeadRevision(workingDirectory);
                if (gitResult.IsError)
                {
                    return NewResult.Error(new VersionControlError(
                        gitResult.ErrorValue.ErrorMessage));
                }

                return NewResult.Ok(gitResult.OkValue);
            });
    }

    public Result<Nothing, VersionControlError> ConfigureLineEndingsSettings(string repository)
    {
        // This overload takes no directory, so a null repository is not checked here and
        // exceptions are not caught.
        return Execute<Nothing>(() =>
        {
            var readConfigResult = client!.ReadConfigOption(
                repository, "zenranix.lineEndingResetDone");
            // The marker is compared case-insensitively by prefix, so "true" or "TRUE" both skip
            // the work; a failed read, such as a missing key, lets the reset run.
            if (readConfigResult.IsOk
                && readConfigResult.OkValue.ToLower().StartsWith("true"))
            {
                // skip task since already done
                return NewResult.Ok();
            }

            Result<Nothing, GitCommandLineClientError> setLocalConfigOptionResult;
            // Steps run in a fixed order (disable autocrlf, clear the cache, reset), each stopping
            // the method on failure.
            setLocalConfigOptionResult = client.SetLocalConfigOption(
                repository, "core.autocrlf", false);
            if (setLocalConfigOptionResult.IsError)
            {
                return NewResult.Error(new VersionControlError(
                    setLocalConfigOptionResult.ErrorValue.ErrorMessage));
            }

            // clear cache
            Result<Nothing, GitCommandLineClientError> resetLfsCacheResult;
            resetLfsCacheResult = client.ClearCache(repository);
            if (resetLfsCacheResult.IsError)
            {
                return NewResult.Error(new VersionControlError(
                    resetLfsCacheResult.ErrorValue.ErrorMessage));
            }

            Result<Nothing, GitCommandLineClientError> resetResult;
            resetResult = client.Reset(repository);
            if (resetResult.IsError)
            {
                return NewResult.Error(
                    new VersionControlError(resetResult.ErrorValue.ErrorMessage));
            }

            // The marker is written last, so if any earlier step fails the whole sequence runs
            // again on the next call.
            setLocalConfigOptionResult = client.SetLocalConfigOption(
                repository, "zenranix.lineEndingResetDone", true);
            if (setLocalConfigOptionResult.IsError)
            {
                return NewResult.Error(
                    new VersionControlError(setLocalConfigOptionResult.ErrorValue.ErrorMessage));
            }

            return NewResult.Ok();
        });
    }

    public Result<string, VersionControlError> GetMergeBase(
        string workingDirectory, params string[] commits)
    {
        // The params array goes to the client as given; how many commits are required is left to
        // the client.
        return Execute(
            workingDirectory,
            () => client!.MergeBase(workingDirectory, commits));
    }

    public Result<Nothing, VersionControlError> Clean(
        string workingDirectory, Uri remoteUri)
    {
        return Execute(
            workingDirectory, () => client!.Clean(remoteUri, workingDirectory));
    }

    public Result<string, VersionControlError> ReadObjectNotes(
        string workingDirectory, string objectSha)
    {
        return Execute<string>(workingDirectory, () =>
        {
            // Notes are read from one fixed notes ref for the given object.
            var result = client!.ReadNotes(
                workingDirectory, "refs/notes/mx_metadata", objectSha);
            // When the client returns no notes, FirstOrDefault gives null, so success with a null
            // string means the object has no note.
            return !result.IsOk
                ? NewResult.Error((VersionControlError)result.ErrorValue)
                : NewResult.Ok(result.OkValue.FirstOrDefault());
        });
    }

    public Result<Nothing, VersionControlError> SilentPull(
        string workingDirectory, Uri remoteUri)
    {
        return Execute(
            workingDirectory, () => client!.SilentPull(remoteUri, workingDirectory));
    }

    public Result<Nothing, VersionControlError> PullObjectBlobs(
        string workingDirectory, string objectSha, Uri remoteUri)
    {
        return Execute(
            workingDirectory, () => client!.Show(workingDirectory, objectSha, remoteUri));
    }

    public Result<Nothing, VersionControlError> Commit(
        string workingDirectory,
        GitSignature signature,
        string commitMessage,
        SignatureMode signatureMode)
    {
        return Execute(
            workingDirectory,
            () => client!.Commit(workingDirectory, signature, commitMessage, signatureMode));
    }

    public Result<Nothing, VersionControlError> AddNotes(
        string workingDirectory, GitSignature signature, string refNotes, string message)
    {
        return Execute(
            workingDirectory,
            () => client!.AddNotes(workingDirectory, signature, refNotes, message));
    }

    public Result<Nothing, VersionControlError> Rebase(
        string workingDirectory, GitSignature signature, RebaseOption option)
    {
        return Execute(
            workingDirectory,
            () => client!.Rebase(workingDirectory, signature, option));
    }

    public Result<GitMergeStatus, VersionControlError> Merge(
        string workingDirectory,
        string branchName,
        GitFastForwardStrategy strategy,
        GitSignature signature)
    {
        return Execute(
            workingDirectory,
            () =>
            {
                // The scope receives the raw client result before conversion, so analytics sees
                // the client's own status or error.
                var analyticScope =
                    analyticsScopeFactory.OpenMergeActionScope(
                        GitVersionControlClient.GitCLI);

                var result =
                    client!.Merge(workingDirectory, signature, branchName, strategy);
                analyticScope.Accept(result);
                return result.AsVersionControlResult();
            });
    }

    public Result<Nothing, VersionControlError> RevertAbort(string workingDirectory)
    {
        return Execute(workingDirectory,
            () =>
            {
                var result = client!.RevertAbort(workingDirectory);
                // Only exit code 128 triggers the fallback; the reset result is then returned in
                // place of the original error, and other errors are returned unchanged.
                if (result.IsError && result.ErrorValue.ExitCode.Equals((Option<int>)128))
                {
                    // Newer versions of git (v2.34.1 and up) do not support revert/cherry-pick --abort
                    logger.Debug("Revert abort failed, retrying with hard reset.");
                    return client.Reset(workingDirectory);
                }
                else
                {
                    return result;
                }
            });
    }

    public Result<Nothing, VersionControlError> CherryPickAbort(string workingDirectory)
    {
        return Execute(workingDirectory,
            () =>
            {
                var result = client!.CherryPickAbort(workingDirectory);
                // As with revert, an exit code of 128 falls back to a reset, and the reset's
                // result replaces the abort's error.
                if (result.IsError && result.ErrorValue.ExitCode.Equals((Option<int>)128))
                {
                    // Newer versions of git (v2.34.1 and up) do not support revert/cherry-pick --abort
                    // Yet, the method call needs to succeed
                    logger.Debug("Cherry-pick abort failed, retrying with hard reset.");
                    return client.Reset(workingDirectory);
                }
                else
                {
                    return result;
                }
            });
    }

    public Result<Nothing, VersionControlError> MergeAbort(string workingDirectory)
    {
        return Execute(workingDirectory,
            () =>
            {
                var result = client!.MergeAbort(workingDirectory);
                // A merge abort failing with exit code 128 also falls back to a reset; any other
                // outcome is returned as the abort produced it.
                if (result.IsError && result.ErrorValue.ExitCode.Equals((Option<int>)128))
                {
                    // Newer versions of git (v2.34.1 and up) do not support revert/cherry-pick --abort
                    logger.Debug("Merge abort failed, retrying with hard reset.");
                    return client.Reset(workingDirectory);
                }
                else
                {
                    return result;
                }
            });
    }

    public Result<bool, VersionControlError> IsBranchTracking(string workingDirectory, IGitBranch branch)
    {
        return Execute<bool>(workingDirectory,
            () =>
            {
                var result = client!.IsBranchTracking(workingDirectory, branch.CanonicalName);
                if (!result.IsOk)
                {
                    // The method returns an error when the branch doesn't track a remote branch
                    if (!(result.IsError && result.ErrorValue.ExitCode.HasValue))
                    {
                        return NewResult.Error((VersionControlError)result.ErrorValue);
                    }
                }

                return NewResult.Ok(result.OkValue);
            });
    }

    public Result<GitRevertStatus, VersionControlError> RevertCommit(string workingDirectory, string commitSha)
    {
        return Execute<GitRevertStatus>(workingDirectory,
            () =>
            {
                var result = client!.RevertCommit(workingDirectory, commitSha);
                // Conflicts, other statuses and errors are returned as they are; only a Done
                // revert goes on to the working-tree check.
                if (!result.IsOk || result.OkValue != GitRevertStatus.Done)
                {
                    return result.IsError
                        ? NewResult.Error((VersionControlError)result.ErrorValue)
                        : NewResult.Ok(result.OkValue);
                }

                var changesOnDiskResult = GetChangesOnDisk(workingDirectory);

                // A Done revert that leaves no changes on disk is reported as EmptyCommit; if the
                // changes cannot be read, Done is returned.
                return changesOnDiskResult.IsOk(out var changesOnDisk) && changesOnDisk.Count == 0
                    ? NewResult.Ok(GitRevertStatus.EmptyCommit)
                    : NewResult.Ok(GitRevertStatus.Done);
            });
    }

    public Result<Nothing, VersionControlError> Push(string workingDirectory,
        string remoteName, string remotePushUrl, IReadOnlyList<string> refSpec)
    {
        // Push takes a working directory but uses the no-directory helper, so a null directory is
        // not checked here and exceptions escape.
        return Execute<Nothing>(() =>
        {
            var analyticsScope =
                analyticsScopeFactory.OpenPushActionScope(
                    GitVersionControlClient.GitCLI);

            var result = client!.Push(remoteName, remotePushUrl, refSpec, workingDirectory);
            if (result.IsOk)
            {
                // accept success since no exceptions thrown
                analyticsScope.AcceptSuccess();
                return NewResult.Ok();
            }

            analyticsScope.AcceptError(result.ErrorValue);
            return NewResult.Error((VersionControlError)result.ErrorValue);
        });
    }

    /// <summary>
    /// Used by calls that return the client's own error type; the overload it calls below converts
    /// the result to VersionControlError.
    /// </summary>
    private Result<T, VersionControlError> Execute<T>(string workingDirectory,
        Func<Result<T, GitCommandLineClientError>> handle)
    {
        try
        {
            // The null check sits inside the try, so a null directory comes back as an error
            // result instead of an exception.
            Validate.ArgumentNotNull(workingDirectory, nameof(workingDirectory));
            return Execute(handle);
        }
        catch (Exception e)
        {
            return NewResult.Error(new VersionControlError(e));
        }
    }

    /// <summary>
    /// Same checks as above for delegates that already build VersionControlError results
    /// themselves.
    /// </summary>
    private Result<T, VersionControlError> Execute<T>(string workingDirectory,
        Func<Result<T, VersionControlError>> handle)
    {
        try
        {
            Validate.ArgumentNotNull(workingDirectory, nameof(workingDirectory));
            return Execute(handle);
        }
        catch (Exception e)
        {
            return NewResult.Error(new VersionControlError(e));
        }
    }

    private Result<T, VersionControlError> Execute<T>(
        Func<Result<T, GitCommandLineClientError>> handle)
    {
        // Checked on every call because the client may have failed to be created in the
        // constructor; the delegate then never runs.
        return client == null
            ? NewResult.Error(new VersionControlError("Git not found"))
            : handle.Invoke().AsVersionControlResult();
    }

    private Result<T, VersionControlError> Execute<T>(
        Func<Result<T, VersionControlError>> handle)
    {
        // Returns the delegate's result unchanged once the client is known to exist.
        return client == null
            ? NewResult.Error(new VersionControlError("Git not found"))
            : handle.Invoke();
    }
}
