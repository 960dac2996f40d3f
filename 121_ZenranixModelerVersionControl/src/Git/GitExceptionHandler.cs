/*
 * Converts LibGit2Sharp and team-server exceptions into the version-control error types that
 * callers act on. HandleException logs every exception first, then tests categories in a fixed
 * order: authentication, rejected non-fast-forward push, conflict, network, and finally a generic
 * error with the caller's message. An authentication failure also clears the saved credentials for
 * the remote when its URL is supplied.
 */
using System;
using System.Collections.Generic;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.TeamServer;

namespace Zenranix.Modeler.VersionControl.Git;

[Service]
class GitExceptionHandler : IGitExceptionHandler
{
    private readonly IGitAuthenticationManager gitAuthenticationManager;
    private readonly ILogger logger;

    public GitExceptionHandler(IGitAuthenticationManager gitAuthenticationManager, ILogManager logManager)
    {
        this.gitAuthenticationManager = gitAuthenticationManager;
        this.logger = logManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// Authentication is decided from the message text before any error code is read. A 401 message
    /// therefore becomes GitAuthenticationError whatever code it carries.
    /// </summary>
    public VersionControlError HandleException(LibGit2SharpException exception, string errorMessage, Option<string> remoteUrl = default)
    {
        LogGitException(exception, errorMessage);

        if (IsAuthenticationError(exception))
        {
            if (remoteUrl.HasValue)
            {
                gitAuthenticationManager.ClearCredentials(remoteUrl.Value);
            }

            return new GitAuthenticationError(exception.ToString());
        }

        // The NonFastForwardException type and the NonFastForward code both map to
        // RemoteChangesError, covering exceptions that carry only one of the two.
        var (gitErrorCode, _) = ParseException(exception);

        if (exception is NonFastForwardException)
        {
            return new RemoteChangesError(exception);
        }

        if (gitErrorCode == GitErrorCode.NonFastForward)
        {
            return new RemoteChangesError(exception);
        }

        if (gitErrorCode == GitErrorCode.Conflict)
        {
            return new ConflictedError(errorMessage, exception.ToString());
        }

        if (IsNetworkError(exception))
        {
            return new NetworkConnectionError(exception.ToString());
        }

        return new VersionControlError(errorMessage, exception.ToString());
    }

    private void LogGitException(LibGit2SharpException exception, string errorMessage)
    {
        LoggerUtil.ErrorException(logger, errorMessage, exception);
    }

    /// <summary>
    /// The message is lowercased first, so matching ignores case; for example "Request failed with
    /// status code: 401" matches the third phrase.
    /// </summary>
    private static bool IsAuthenticationError(LibGit2SharpException exception)
    {
        string message = exception.Message.ToLowerInvariant();
        return message.Contains("this remote has never connected")
            || message.Contains("authentication")
            || message.Contains("request failed with status code: 401");
    }

    private static bool IsNetworkError(LibGit2SharpException exception)
    {
        return exception.Message.ToLowerInvariant().Contains("the server name or address could not be resolved");
    }

    /// <summary>
    /// Reads libgit2.code and libgit2.category from Exception.Data. A null entry or a
    /// KeyNotFoundException yields -1, which matches none of the codes HandleException tests.
    /// </summary>
    private static (GitErrorCode, GitErrorCategory) ParseException(LibGit2SharpException exception)
    {
        try
        {
            var code = (GitErrorCode)(exception.Data["libgit2.code"] ?? (GitErrorCode) (-1));
            var category = (GitErrorCategory)(exception.Data["libgit2.category"] ?? (GitErrorCategory)(-1));
            return (code, category);
        }
        catch (KeyNotFoundException)
        {
            return ((GitErrorCode)(-1), (GitErrorCategory)(-1));
        }
    }

    /// <summary>
    /// Only a WebException as the direct inner exception counts as a network failure. Anything
    /// else, including one nested deeper, is reported as the team server being unavailable.
    /// </summary>
    public VersionControlError HandleTeamServerException([NotNull] TeamServerRepositoryServiceException exception, string errorMessage)
    {
        if (exception.InnerException is System.Net.WebException)
        {
            return new NetworkConnectionError(exception.ToString());
        }
        
        return new TeamServerUnavailableError(exception);
    }
}
