/*
 * Runs the packager's "start" command as a long-lived process and turns its tagged JSON output
 * into a startup signal and analytics events. Start subscribes the handlers, starts the watchman
 * server when supported, launches the process and waits for startupTask within a timeout. The
 * initialize_started event completes startupTask. An exit before that fails it, unless Stop asked
 * for the shutdown. Build timing uses the inherited stopwatch, and every exit stops the watchman
 * server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.WebUI.Analytics.Native;
using Zenranix.Modeler.WebUI.Projects;
using Newtonsoft.Json;
using static Zenranix.Modeler.WebUI.Deployment.Native.Packager.NativePackagerUtils;
using Zenranix.Modeler.WebUI.Native.Navigation;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Deployment.Native.Packager
{
    internal class ServingPackager : NativePackager
    {
        [CanBeNull] private readonly string host;
        private readonly string port;
        private readonly IWatchmanServer watchmanServer;
        /// <summary>
        /// Completed exactly once: by the initialize_started event, by an exit, or faulted by an
        /// exit that was not requested.
        /// </summary>
        private readonly TaskCompletionSource<object> startupTask;
        /// <summary>
        /// Set only by Stop, before the kill, so DetectEarlyExit can tell a requested exit from a
        /// crash.
        /// </summary>
        private bool shutdownRequested;

        public ServingPackager(IProcessRunner processRunner, IProject project, [CanBeNull] string host, string port,
            string cacheDirectory,
            [CanBeNull] TextWriter logWriter, IAnalyticsEventManager analyticsEventManager)
            : base(
                processRunner, project, cacheDirectory, logWriter, analyticsEventManager)
        {
            this.host = host;
            this.port = port;
            watchmanServer = new WatchmanServer(processRunner, project);
            startupTask = new TaskCompletionSource<object>();
        }

        protected override string Command => GetCommand;

        public static string GetCommand => "start";

        /// <summary>
        /// Static so the manager can show the console command without an instance. Unlike
        /// ProcessArguments, it names the config file explicitly and does not draw on the base
        /// arguments.
        /// </summary>
        public static Dictionary<string, string> GetProcessArguments(IProject project, string host, string port)
        {
            return new Dictionary<string, string>
            {
                {"config", NativeUILocations.GetPackagerConfigFilePath(project)},
                {"custom-log-reporter-path", MxTerminalReporterPath(Locations.NodeDir)},
                {"host", host},
                {"port", port}
            };
        }

        protected override Dictionary<string, string> ProcessArguments =>
            new Dictionary<string, string>(base.ProcessArguments)
            {
                {"custom-log-reporter-path", MxTerminalReporterPath(Locations.NodeDir)},
                {"host", host},
                {"port", port},
            };

        /// <summary>
        /// Only standard output is parsed for serve events. On timeout the process is killed and
        /// the TimeoutException is rethrown; a faulted startupTask propagates unchanged.
        /// </summary>
        public async Task Start(int timeout)
        {
            OutputDataReceived += (_, eventArgs) => HandleNativePackagerEvents(eventArgs);
            Exited += DetectEarlyExit;
            Exited += KillWatchman;
            try
            {
                if (watchmanServer.IsSupported())
                {
                    watchmanServer.Start();
                }

                Run();
                await startupTask.Task.TimeoutAfter(TimeSpan.FromMilliseconds(timeout));
            }
            catch (TimeoutException)
            {
                await Kill();
                throw;
            }
        }

        private  void HandleNativePackagerEvents(DataReceivedEventArgs eventArgs)
        {
            if (!IsServeEvent(eventArgs.Data))
            {
                return;
            }

            // Each tagged line must be a JSON object with string values and an "event" key. Error
            // events must also have "name" and "message", or the indexer throws. Unknown event
            // names are ignored.
            var eventData = (Dictionary<string, string>)JsonConvert.DeserializeObject(ExtractServeEventJson(eventArgs.Data), typeof(Dictionary<string, string>));
            string serveEvent = eventData[EVENT_KEY];
            switch (serveEvent)
            {
                case ServeEvents.INITIALIZE_STARTED:
                    HandleServingPackagerStartedSuccessfully();
                    break;

                case ServeEvents.BUNDLE_BUILD_STARTED:
                    bundleBuildStopWatch.Start();
                    break;

                case ServeEvents.BUNDLE_BUILD_DONE:
                    // Reports the time since bundle_build_started, then resets the stopwatch so
                    // the next rebuild is timed from zero.
                    HandleServingPackagerBundleBuildDone(bundleBuildStopWatch.ElapsedMilliseconds, true);
                    bundleBuildStopWatch.Reset();
                    break;

                case ServeEvents.BUNDLING_ERROR:
                    HandleServingPackagerBundleBuildDone(bundleBuildStopWatch.ElapsedMilliseconds, false, eventData[ERROR_NAME_KEY], eventData[ERROR_MESSAGE_KEY]);
                    bundleBuildStopWatch.Reset();
                    break;

                case ServeEvents.GLOBAL_CACHE_ERROR:
                case ServeEvents.INITIALIZE_FAILED_ERROR:
                case ServeEvents.HMR_CLIENT_ERROR:
                case ServeEvents.TRANSFORMER_LOAD_FAILED_ERROR:
                    HandleServingPackagerError(serveEvent, eventData[ERROR_NAME_KEY], eventData[ERROR_MESSAGE_KEY]);
                    break;
            }
        }

        /// <summary>
        /// If Stop set the flag, the exit completes startupTask normally. Otherwise it faults
        /// startupTask.
        /// </summary>
        private void DetectEarlyExit(object sender, EventArgs __)
        {
            if (!shutdownRequested)
            {
                startupTask.TrySetException(new Exception("Packager failed to start"));
                return;
            }
            startupTask.SetResult(null);
        }

        private void HandleServingPackagerStartedSuccessfully()
        {
            // Unsubscribed once startup succeeds, so a later exit no longer touches startupTask.
            Exited -= DetectEarlyExit;
            startupTask.SetResult(null);
        }

        private void HandleServingPackagerError(string eventType, string errorName, string errorMessage)
        {
            // Serve-time analytics use the platform value "both" instead of a single platform.
            analyticsEventManager.SendEvent(() =>
                new ServingErrorAnalyticsEvent(project.DeploymentID, eventType, errorName, errorMessage,
                    watchmanServer.IsSupported(), "both"));
        }

        private void HandleServingPackagerBundleBuildDone(long buildTime, bool isSuccessful, string errorName = "", string errorMessage = "")
        {
            string deploymentId = project.DeploymentID;

            BundlingDoneAnalyticsEvent eventToSend = isSuccessful ?
                BundlingDoneAnalyticsEvent.ForSuccess(deploymentId, true, buildTime, watchmanServer.IsSupported(), "both")
                : BundlingDoneAnalyticsEvent.ForFailure(deploymentId, true, errorName, errorMessage, buildTime, watchmanServer.IsSupported(), "both");
            analyticsEventManager.SendEvent((() => eventToSend));
        }

        private void KillWatchman(object sender, EventArgs __)
        {
            watchmanServer.Stop();
        }

        public async Task Stop()
        {
            shutdownRequested = true;
            await Kill();
        }

        /// <summary>
        /// False before Run has created a process, and after it exits.
        /// </summary>
        public bool IsRunning => process != null && !process.HasExited;

        /// <summary>
        /// When watchman is supported, its directory is put in front of PATH. For example,
        /// directory W and PATH P give "W;P" on Windows and "W:P" elsewhere, so the child finds
        /// that executable first.
        /// </summary>
        protected override ProcessInfo ProcessInfo()
        {
            var processInfo = base.ProcessInfo();
            if (watchmanServer.IsSupported())
            {
                processInfo.EnvironmentVariables.Add("PATH",
                    $"{watchmanServer.Directory}{Path.PathSeparator}{Environment.GetEnvironmentVariable("PATH")}");
            }

            return processInfo;
        }

        /// <summary>
        /// Disposes the base resources first, then this packager's watchman server.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            watchmanServer.Dispose();
        }
    }
}
