/*
 * Drives a runtime through startup: it starts logging, sends the container settings and the
 * configuration, starts the runtime, and creates the admin user. The two configuration steps are
 * timed for analytics. StartRuntime calls Start again after running database DDL whenever the
 * runtime reports a missing or outdated database, first asking the startup handler when
 * AskToSyncDatabase is set. Every failure in PerformStartup, returned or thrown, shuts the runtime
 * down through its finally block. Startup and reload results become a RuntimeStartedEvent only
 * when a deployment id and metrics are present.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.RuntimeConnector
{
    [Utility.Service]
    public class StartupManager : IStartupManager
    {
        private readonly IStartupHandler startupHandler;
        private readonly IFileSystem fileSystem;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly ILogger logger;

        public StartupManager(IStartupHandler startupHandler, IFileSystem fileSystem, IAnalyticsEventManager analyticsEventManager, ILogManager logManager)
        {
            this.startupHandler = startupHandler;
            this.fileSystem = fileSystem;
            this.analyticsEventManager = analyticsEventManager;
            this.logger = logManager.GetCurrentClassLogger();
        }

        public bool PerformStartup(StartupInfo info, [CanBeNull] string deploymentId, IM2EEClient client)
        {
            var success = false;
            try
            {
                client.StartLogging();

                // Each configuration call runs inside a profiling scope named for analytics and
                // tagged with the deployment id.
                RuntimeProfilingAnalyticsScope.Execute(analyticsEventManager, "RUNTIME_CONTAINER_CONFIGURED", deploymentId, () =>
                {
                    client.UpdateAppContainerConfiguration(info.RuntimePort, info.RuntimeListenAddresses);
                });
                RuntimeProfilingAnalyticsScope.Execute(analyticsEventManager, "RUNTIME_CONFIGURED", deploymentId, () =>
                {
                    client.UpdateConfiguration(info.GetParameters());
                });

                success = this.StartRuntime(client, info, deploymentId);
                
                // The admin user is created only after a successful start and only when a
                // non-empty password was given.
                if (success && !SecureStringUtil.IsNullOrEmpty(info.AdminPassword))
                {
                    try
                    {
                        client.CreateAdminUser(info.AdminPassword);
                    }
                    catch
                    {
                        // Marked failed before rethrowing so the finally block still shuts the
                        // runtime down.
                        success = false;
                        throw;
                    }
                }

                return success;
            }
            finally 
            {
                // Runs on a false result and on any exception, since success stays false until
                // StartRuntime returns true.
                if (!success)
                {
                    client.Shutdown();
                }
            }
        }

        private bool StartRuntime(IM2EEClient client, StartupInfo info, string deploymentId)
        {
            var startResult = client.Start();

            // Each pass handles one non-success result and calls Start again, so after the
            // database is created a further result can still be handled before Success ends the
            // loop.
            while (startResult.Type != StartResultType.Success)
            {
                if (startResult.Type == StartResultType.NoExistingDb)
                {
                    LoggerUtil.Debug(this.logger, "No existing database found");

                    // With AskToSyncDatabase false, the DDL runs without asking; declining returns
                    // false without sending an analytics event.
                    if (info.AskToSyncDatabase && !startupHandler.ShouldCreateDatabase(startResult.DatabaseName))
                    {
                        return false;
                    }

                    var commands = client.GetDdlCommands();
                    client.ExecuteDdlCommands(this.fileSystem, commands, info.DdlCommandsLogDirectory);
                }
                else if (startResult.Type == StartResultType.InvalidDbStructure)
                {
                    LoggerUtil.Debug(this.logger, "Database structure is out of sync");
                    // Commands are fetched before asking so the handler receives them together
                    // with the sync reason and the command count.
                    var commands = client.GetDdlCommands();

                    if (info.AskToSyncDatabase 
                        && !startupHandler.ShouldSynchronizeDatabase(commands, startResult.SynchronizationReason, startResult.NumberOfCommands))
                    {
                        return false;
                    }

                    client.ExecuteDdlCommands(this.fileSystem, commands, info.DdlCommandsLogDirectory);
                }
                else
                {
                    LoggerUtil.Debug(this.logger, $"Failed to start runtime: {startResult.Type}");
                    // Any other failure type sends the metrics event, with AskToSyncDatabase as
                    // the user-queried flag, and then throws StartupFailedException.
                    this.SendRuntimeStartedEvent(deploymentId, info.AskToSyncDatabase, startResult.RuntimeStartupMetrics);
                    throw new StartupFailedException(startResult.Type);
                }

                startResult = client.Start();
            }

            this.SendRuntimeStartedEvent(deploymentId, info.AskToSyncDatabase, startResult.RuntimeStartupMetrics);
            return true;
        }

        public void PerformReload(string deploymentId, IM2EEClient client)
        {
            StartResult startResult = client.ReloadModel();
            // Sent before the result is checked, so a failed reload is reported too, always with
            // user-queried false.
            this.SendRuntimeStartedEvent(deploymentId, false, startResult.RuntimeStartupMetrics);
            
            if (startResult.Type != StartResultType.Success)
            {
                throw new RALMETIXException("The server encountered an error while reloading.");
            }
        }

        private void SendRuntimeStartedEvent(string deploymentId, bool isUserQueried, Option<RuntimeStartupMetrics> runtimeStartupMetrics)
        {
            // A null deployment id or an empty metrics Option sends nothing; the event object is
            // built only inside the factory passed to SendEvent.
            if (deploymentId != null && runtimeStartupMetrics.HasValue)
            {
                this.analyticsEventManager.SendEvent(() => new RuntimeStartedEvent(deploymentId, isUserQueried, runtimeStartupMetrics.Value));
            }
        }
    }
}
