/*
 * Converts LibGit2Sharp exceptions into VersionControlError values after logging each one.
 * Authentication failures are recognised from the message text, and the saved credentials for the
 * given remote are cleared through the authentication manager. Other failures are classified by
 * the libgit2 error code carried in the exception's Data. A non-fast-forward gives a
 * remote-changes error, a conflict gives a conflict error, and anything else gives a generic
 * error.
 */
using System;
using System.Collections.Generic;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.VersionControl.Git
{
    [Service]
    internal class GitExceptionHandler : IGitExceptionHandler
    {
        [NotNull] private readonly IGitAuthenticationManager gitAuthenticationManager;

        [NotNull] private readonly ILogger logger;

        public GitExceptionHandler(
            [NotNull] IGitAuthenticationManager gitAuthenticationManager,
            [NotNull] ILogManager logManager
        )
        {
            this.gitAuthenticationManager = gitAuthenticationManager;
            this.logger = logManager.GetCurrentClassLogger();
        }

        public VersionControlError HandleException(
            [NotNull] LibGit2SharpException exception,
            [NotNull] string errorMessage,
            Option<string> remoteUrl)
        {
            LogGitException(exception, errorMessage);
            if (IsAuthenticationError(exception))
            {
                // Without a remote URL nothing is cleared. GitUpdateOperation reports merge
                // failures this way.
                if (remoteUrl.HasValue)
                {
                    gitAuthenticationManager.ClearCredentials(remoteUrl.Value);
                }
                return new GitAuthenticationError(exception.ToString());
            }

            // Only the code is used; the category is discarded.
            var (errorCode, _) = ParseException(exception);
            return errorCode switch
            {
                GitErrorCode.NonFastForward => new RemoteChangesError(exception),
                GitErrorCode.Conflict => new ConflictedError(errorMessage),
                _ => new VersionControlError(errorMessage, exception.ToString()),
            };
        }

        private void LogGitException([NotNull] LibGit2SharpException exception, [NotNull] string errorMessage)
        {
            LoggerUtil.ErrorException(logger, errorMessage, exception);
        }

        private static bool IsAuthenticationError([NotNull] LibGit2SharpException exception)
        {
            // The match is a case-insensitive substring check, so a message such as "Request
            // failed with status code: 401" counts as an authentication error.
            return exception.Message.ToLowerInvariant().Contains("this remote has never connected") ||
                   exception.Message.ToLowerInvariant().Contains("authentication") ||
                   exception.Message.ToLowerInvariant().Contains("request failed with status code: 401");
        }

        private static (GitErrorCode, GitErrorCategory) ParseException([NotNull] LibGit2SharpException exception)
        {
            try
            {
                // Exception.Data yields null for a missing key, so ?? supplies Error or Unknown.
                // Stored values are unboxed directly into the enums.
                var errorCode = (GitErrorCode)(exception.Data["libgit2.code"] ?? GitErrorCode.Error);
                var errorCategory = (GitErrorCategory)(exception.Data["libgit2.category"] ?? GitErrorCategory.Unknown);
                return (errorCode, errorCategory);
            }
            catch (KeyNotFoundException)
            {
                // A KeyNotFoundException maps to the same defaults as missing entries.
                return (GitErrorCode.Error, GitErrorCategory.Unknown);
            }
        }
    }
}
