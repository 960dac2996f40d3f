/*
 * Locates a Git executable, builds command-line clients for it and checks whether its version is
 * new enough. The factory's public entry points all lead to TryCreateClient or
 * GetInstalledGitPath. A path comes either from the configured setting or from an OS-specific
 * search by InstalledGitFinder. A client counts as created only once GetVersion on it succeeds.
 * Failures come back as result errors, and the first one is also logged and reported as an
 * analytics event. The version extension compares the reported version against two minimums, one
 * for all features and a lower one for rebase, and the analyzer collects raw command output for
 * error reports.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Common.Versioning;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api.CommandLine;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.Git.CommandLineOutputAnalyzers;
using Zenranix.Modeler.VersionControl.Git.GitLocation;
using static Zenranix.Modeler.VersionControl.RevisionMetadata;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.VersionControl.Git
{
    [Service]
    class GitCommandLineClientFactory : IGitCommandLineClientFactory, ICommandLineClientFactory
    {
        private readonly ILogManager logManager;
        private readonly IRootContext rootContext;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IGitAuthenticationManager gitAuthenticationManager;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IRevisionMetadataManager revisionMetadataManager;
        private readonly ILogger logger;
        /// <summary>
        /// Set on the first failure and never cleared in this class. Across the factory's lifetime
        /// only that first message reaches the log and analytics; later failures are still returned
        /// to callers as errors.
        /// </summary>
        private bool errorRegistered;
        private readonly InstalledGitFinder installedGitFinder;

        public GitCommandLineClientFactory(ILogManager logManager, IGitAuthenticationManager gitAuthenticationManager, IModelerSettingsManager modelerSettingsManager, IFileSystem fileSystem, IRootContext rootContext, IAnalyticsEventManager analyticsEventManager, IRevisionMetadataManager revisionMetadataManager)
        {
            this.gitAuthenticationManager = gitAuthenticationManager;
            this.logManager = logManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.rootContext = rootContext;
            this.analyticsEventManager = analyticsEventManager;
            this.revisionMetadataManager = revisionMetadataManager;
            logger = logManager.GetCurrentClassLogger();
            // The finder receives this factory itself and the file system; this one instance
            // serves every later path search.
            installedGitFinder = new InstalledGitFinder(this, logManager, fileSystem);
        }

        /// <summary>
        /// On success the concrete client is widened to the interface type; on failure the error is
        /// registered and passed through unchanged.
        /// </summary>
        public Result<IGitCommandLineClient, GitCommandLineClientError> TryCreate()
        {
            Result<GitCommandLineClient, GitCommandLineClientError> possibleClient = TryCreateClient();

            if (possibleClient.IsOk)
            {
                return NewResult.Ok<IGitCommandLineClient>(possibleClient.OkValue);
            }

            RegisterGitClientFailure("Unable to create client.", possibleClient.ErrorValue);

            return NewResult.Error(possibleClient.ErrorValue);
        }

        /// <summary>
        /// Searches only for an installed Git and ignores the configured setting. An empty string,
        /// not an error, tells the caller that nothing was found.
        /// </summary>
        public string FindGitLocation()
        {
            Result<string, GitCommandLineClientError> result = GetInstalledGitPath();

            if (result.IsOk)
            {
                return result.OkValue;
            }

            RegisterGitClientFailure("Unable to find git location.", result.ErrorValue);

            return string.Empty;
        }

        /// <summary>
        /// The given path is tried as it stands, without consulting the setting or the search, and
        /// it is quoted in the registered failure message.
        /// </summary>
        public Result<IGitCommandLineClient, GitCommandLineClientError> ValidateClient(string gitExecutableLocation)
        {
            Result<GitCommandLineClient, GitCommandLineClientError> result = TryCreateClient(gitExecutableLocation);

            if (result.IsOk)
            {
                return NewResult.Ok<IGitCommandLineClient>(result.OkValue);
            }

            RegisterGitClientFailure($"Git client at ({gitExecutableLocation}) is not valid.", result.ErrorValue);

            return NewResult.Error(result.ErrorValue);
        }

        /// <summary>
        /// Runs in two stages. Creating the client proves that Git runs and reports a version, then
        /// Check compares that version with the full-feature minimum. For example, a Git reporting
        /// 2.45.0 passes the first stage but fails the second, and the upgrade warning is returned
        /// as the error.
        /// </summary>
        public Result<Nothing, VersionControlError> CheckClient()
        {
            var createClientResult = TryCreateClient();
            if (createClientResult.IsError)
            {
                RegisterGitClientFailure("Unable to create git client.", createClientResult.ErrorValue);

                return NewResult.Error<VersionControlError>(createClientResult.ErrorValue);
            }

            var checkClientResult = createClientResult.OkValue.Check();
            if (checkClientResult.IsOk)
            {
                return NewResult.Ok();
            }
            
            RegisterGitClientFailure("Git client found, but check failed.", checkClientResult.ErrorValue);
            return NewResult.Error(checkClientResult.ErrorValue);
        }

        public string DownloadLink => "https://git-scm.com/downloads";

        private Result<GitCommandLineClient, GitCommandLineClientError> TryCreateClient()
        {
            // The configured path wins when it names an existing file; otherwise the installed-Git
            // search decides.
            var result = GetGitPathFromSettingOrFindInstalledGitVersion();

            if (!result.IsOk)
            {
                return NewResult.Error(result.ErrorValue);
            }
            
            return TryCreateClient(result.OkValue);
        }

        /// <summary>
        /// A client is accepted only if GetVersion succeeds, so a path to a file that is not a
        /// working Git fails here rather than at a later command. Any exception from construction
        /// or from the version call is wrapped into a GitCommandLineClientError instead of
        /// propagating.
        /// </summary>
        private Result<GitCommandLineClient, GitCommandLineClientError> TryCreateClient(string gitExecutablePath)
        {
            try
            {
                var client = CreateClient(gitExecutablePath);

                var versionResult = client.GetVersion();

                if (versionResult.IsOk)
                {
                    return NewResult.Ok(client);
                }
                
                return NewResult.Error(versionResult.ErrorValue);
            }
            catch (Exception e)
            {
                return NewResult.Error(new GitCommandLineClientError(e));
            }
        }

        private Result<string, GitCommandLineClientError> GetGitPathFromSettingOrFindInstalledGitVersion()
        {
            try
            {
                // A blank value, or a path whose file no longer exists, is not an error: both fall
                // through to the installed-Git search. Exceptions from reading settings or from
                // the file system become errors too.
                string uncheckedPath = modelerSettingsManager.Settings.GitCommandLinePath;
                if (!string.IsNullOrWhiteSpace(uncheckedPath) && File.Exists(uncheckedPath))
                {
                    return NewResult.Ok(uncheckedPath);
                }

                return GetInstalledGitPath();
            }
            catch (Exception e)
            {
                return NewResult.Error(new GitCommandLineClientError(e));
            }
        }

        protected Result<string, GitCommandLineClientError> GetInstalledGitPath()
        {
            Result<string, VersionControlError> findResult;
            // Platforms are tested in the order macOS, Windows, Linux. On macOS and Linux the
            // finder's newest-version lookup is used, and on Windows its plain lookup. Any other
            // OS returns an error without searching.
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
            {
                findResult = installedGitFinder.GetTheNewestInstalledGitVersionOnMacOS();
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
            {
                findResult = installedGitFinder.GetInstalledGitVersionOnWindows();
            } 
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                findResult = installedGitFinder.GetTheNewestInstalledGitVersionOnLinux();
            }
            else
            {
                return NewResult.Error(new GitCommandLineClientError("Operation is not supported on this operating system."));
            }

            if (findResult.IsOk)
            {
                return NewResult.Ok(findResult.OkValue);
            }
            
            // The finder's VersionControlError is reduced to its message; its details are not
            // carried into the new GitCommandLineClientError.
            return NewResult.Error(new GitCommandLineClientError(findResult.ErrorValue.ErrorMessage));
        }

        /// <summary>
        /// Both overloads build a three-line message: the caller's prefix, then the error message,
        /// then the error details.
        /// </summary>
        private void RegisterGitClientFailure(string preMessage, GitCommandLineClientError error)
        {
            RegisterGitClientFailure($"{preMessage}\n{error.ErrorMessage}\n{error.ErrorDetails}");
        }
        
        private void RegisterGitClientFailure(string preMessage, VersionControlError error)
        {
            RegisterGitClientFailure($"{preMessage}\n{error.ErrorMessage}\n{error.ErrorDetails}");
        }

        /// <summary>
        /// Logs at error level and sends a GitClientFactoryIssueEvent. The event is passed as a
        /// lambda, so it is built only when the analytics manager invokes it.
        /// </summary>
        private void RegisterGitClientFailure(string message)
        {
            if (errorRegistered)
            {
                return;
            }

            errorRegistered = true;
            
            LoggerUtil.Error(logger, message);
            analyticsEventManager.SendEvent(() => new GitClientFactoryIssueEvent(message));
        }

        /// <summary>
        /// Runs no process; the version check that makes the client usable happens in
        /// TryCreateClient.
        /// </summary>
        internal GitCommandLineClient CreateClient(string path)
        {
            return new GitCommandLineClient(gitAuthenticationManager, logManager, path, rootContext, revisionMetadataManager);
        }
    }

    /// <summary>
    /// Version gates for a Git client. Check demands the full-feature minimum, while the two Is
    /// methods answer single-feature questions and treat a failed version call as unsupported.
    /// </summary>
    public static class GitCommandLineClientVersionExtension
    {
        /// <summary>
        /// 2.48.1 gates every feature and the MprV2 merge driver, and 2.41 gates rebase. So a
        /// 2.45.0 install supports rebase but fails Check.
        /// </summary>
        private static SemanticVersion MinimumAllSupportedSemanticVersion { get; } = SemanticVersion.Parse("2.48.1");
        private static SemanticVersion MinimumRebaseSupportedSemanticVersion { get; } = SemanticVersion.Parse("2.41");

        /// <summary>
        /// The placeholders are the location, the reported version, the required version and a line
        /// break before the upgrade advice.
        /// </summary>
        private const string WARNING_TEXT_FORMAT = "The Git installation in '{0}' has version {1}. To access all version control features at least version {2} is required.{3}Please upgrade your Git installation, or adjust the Git location path to select another Git installation.";

        /// <summary>
        /// A failed version call is returned as the error itself. A version string that does not
        /// parse also fails, because the comparison helper treats it as unsupported.
        /// </summary>
        public static Result<Nothing, VersionControlError> Check(this IGitCommandLineClient client)
        {
            var versionResult = client.GetVersion();
            if (versionResult.IsError)
            {
                return NewResult.Error(versionResult.ErrorValue as VersionControlError);
            }
            
            var version = versionResult.OkValue;
            if (!AreAllGitFeaturesSupported(version))
            {
                return NewResult.Error(new VersionControlError(string.Format(WARNING_TEXT_FORMAT,
                    client.GitLocation,
                    version,
                    MinimumAllSupportedSemanticVersion.Version,
                    Environment.NewLine)));
            }

            return NewResult.Ok();
        }

        public static bool IsRebaseSupported(this IGitCommandLineClient client)
        {
            var versionResult = client.GetVersion();
            return versionResult.IsOk && IsVersionSupportedWithMinimumVersion(versionResult.OkValue, MinimumRebaseSupportedSemanticVersion);
        }

        public static bool IsMprV2MergeDriverSupported(this IGitCommandLineClient client)
        {
            var versionResult = client.GetVersion();
            return versionResult.IsOk && IsVersionSupportedWithMinimumVersion(versionResult.OkValue, MinimumAllSupportedSemanticVersion);
        }

        private static bool AreAllGitFeaturesSupported(string? version)
        {
            return IsVersionSupportedWithMinimumVersion(version, MinimumAllSupportedSemanticVersion);
        }

        /// <summary>
        /// A null or unparseable version string yields false rather than throwing, so every gate
        /// fails closed.
        /// </summary>
        private static bool IsVersionSupportedWithMinimumVersion(string? version, SemanticVersion minimumSemanticVersion)
        {
            return SemanticVersion.TryParse(version, out SemanticVersion? semanticVersion) && semanticVersion != null && semanticVersion >= minimumSemanticVersion;
        }
    }

    /// <summary>
    /// Buffers every output line unchanged; GetError pairs the process exit code with everything
    /// gathered so far.
    /// </summary>
    class GitCommandLineLocalResponseAnalyzer : CommandLineAnalyzer, IGitCommandLineResponseAnalyzer
    {
        public virtual void Analyze(string line)
        {
            AppendLine(line);
        }
        public GitCommandLineClientError GetError(int exitCode)
        {
            return new GitCommandLineClientError(exitCode, Output);
        }
    }
}
