/*
 * Tracks, per repository, how many commits have been made since the last Git optimization, storing
 * the count in git config under "zenranix.commits-since-gc". Increase adds one and emits a
 * CommitCounterChangedEvent. TryReset zeroes the count only when auto-optimization is enabled and
 * the count has reached the configured threshold, while Reset zeroes it unconditionally. Every
 * method catches and logs exceptions, and only GetCommitsSinceLastOptimization rethrows after
 * logging.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;
using Error = Zenranix.Modeler.VersionControl.Api.Operations.Errors.VersionControlError;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Services.CommitCounter
{
    [Service]
    public class GitCommitCounterService : IGitCommitCounterService
    {
        private readonly IModelerSettingsManager settingsManager;
        private readonly IRootContext rootContext;
        private readonly IGitRepositoryService gitRepositoryService;
        private readonly ILogger logger;

        public GitCommitCounterService(IModelerSettingsManager settingsManager, IRootContext rootContext, IGitRepositoryService gitRepositoryService, ILogManager logManager)
        {
            this.settingsManager = settingsManager;
            this.rootContext = rootContext;
            this.gitRepositoryService = gitRepositoryService;

            this.logger = logManager.GetCurrentClassLogger();
        }

        public void Increase(string projectDirectory)
        {
            // Only the project open in the root context is counted; a commit in any other
            // directory leaves that directory's counter untouched.
            if (projectDirectory != rootContext.GetOrDefault<string>((PropertySelector)"project.directory"))
                return;

            try
            {
                // The read falls back to a default, so a repository without the key starts
                // counting instead of failing. The pre-increment then stores and emits the new
                // value; for example, 4 becomes 5 both in config and in the event.
                var currentCommitCount = gitRepositoryService.GetConfigValueOrDefault<int>(projectDirectory, "zenranix.commits-since-gc").OkValue;
                gitRepositoryService.SetConfigValue(projectDirectory, "zenranix.commits-since-gc", ++currentCommitCount);

                rootContext.Emit(new CommitCounterChangedEvent(currentCommitCount, projectDirectory));
            }
            catch (Exception ex)
            {
                logger.Error($"Unable to increase a commit counter due to {ex}");
            }
        }

        public CommitCounterResetResult TryReset(string projectDirectory)
        {
            try
            {
                if (!settingsManager.Settings.EnableAutoGitOptimization)
                {
                    return CommitCounterResetResult.Bypass;
                }

                // The test is "less than", so a reset happens once the count equals the setting:
                // with a threshold of 10, a count of 9 bypasses and 10 resets.
                if (gitRepositoryService.GetConfigValue<int>(projectDirectory, "zenranix.commits-since-gc").OkValue
                    < settingsManager.Settings.NumberOfCommitsForGitOptimization)
                {
                    return CommitCounterResetResult.Bypass;
                }

                this.ResetCommitCounter(projectDirectory);

                return CommitCounterResetResult.Reset;
            }
            catch (Exception ex)
            {
                logger.Error($"Unable to reset a commit counter due to {ex}");
                return CommitCounterResetResult.Error;
            }
        }

        public void Reset(string projectDirectory)
        {
            try
            {
                this.ResetCommitCounter(projectDirectory);
            }
            catch (Exception ex)
            {
                logger.Error($"Unable to reset a commit counter due to {ex}");
            }
        }

        public int GetCommitsSinceLastOptimization(string projectDirectory)
        {
            try
            {
                Result<int, Error> commitCounter = gitRepositoryService.GetConfigValue<int>(projectDirectory, "zenranix.commits-since-gc");
                return commitCounter.OkValue;
            }
            catch (Exception ex)
            {
                logger.Error($"Unable to retrieve a commit counter due to {ex}");
                throw;
            }
        }

        /// <summary>
        /// Writes 0 to the same config key that Increase, TryReset and
        /// GetCommitsSinceLastOptimization read.
        /// </summary>
        private void ResetCommitCounter(string workingDirectory)
        {
            gitRepositoryService.SetConfigValue(workingDirectory, "zenranix.commits-since-gc", 0);
        }
    }
}
