/*
 * Builds a one-off release bundle for a single platform by running the packager's "bundle" command
 * and turning its log output into one awaitable result. CreateBundle attaches the output, error
 * and exit handlers, starts the process, and returns a task. HandleNativePackagerEvents scans each
 * line for the build-started marker, the success marker or an error line; it times the build and
 * records the outcome in a shared completion source. The exit handler completes the returned task
 * from that outcome and then stops the watchman server that CreateBundle started.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.WebUI.Analytics.Native;
using Zenranix.Modeler.WebUI.Deployment.Native.Options;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Native.Navigation;

namespace Zenranix.Modeler.WebUI.Deployment.Native.Packager
{
    internal class BundlingPackager : NativePackager
    {
        /// <summary>
        /// Full output path of the bundle file, passed to the packager as "bundle-output".
        /// </summary>
        protected readonly string bundlePath;
        private readonly string platform;
        /// <summary>
        /// Each packager creates its own watchman server. It is started only when supported, and
        /// stopped when the process exits.
        /// </summary>
        private readonly IWatchmanServer watchmanServer;
        private readonly string assetsDirectory;

        protected override string Command => "bundle";

        /// <summary>
        /// Copies the base arguments and adds the bundle-specific ones. The collection initializer
        /// calls Add, so none of these five keys may already be present in the base dictionary.
        /// </summary>
        protected override Dictionary<string, string> ProcessArguments =>
            new Dictionary<string, string>(base.ProcessArguments)
            {
                {"dev", "false"},
                {"entry-file", NativeUILocations.GetIndexFilePath(project)},
                {"platform", platform},
                {"bundle-output", bundlePath},
                {"assets-dest", assetsDirectory},
            };

        public BundlingPackager(IProcessRunner processRunner, IProject project, string platform, string bundlePath,
            string assetsDirectory, string cacheDirectory,
            [CanBeNull] StreamWriter logWriter, IAnalyticsEventManager analyticsEventManager)
            : base(processRunner, project, cacheDirectory, logWriter, analyticsEventManager)
        {
            this.platform = platform;
            this.bundlePath = bundlePath;
            this.assetsDirectory = assetsDirectory;
            watchmanServer = new WatchmanServer(processRunner, project);
        }

        /// <summary>
        /// Returns a task that succeeds only if a success line was seen before the process exited.
        /// It faults if an error line came first, or if neither kind of line appeared.
        /// </summary>
        public Task CreateBundle()
        {
            if (watchmanServer.IsSupported())
            {
                watchmanServer.Start();
            }

            var bundleTask = new TaskCompletionSource<object>();
            var resultTask = new TaskCompletionSource<bool>();
            
            // Handlers are attached before Run so that no early line is missed. Both streams go
            // through the same parser.
            OutputDataReceived += (_, eventArgs) =>
                HandleNativePackagerEvents(eventArgs, resultTask);
            ErrorDataReceived += (_, eventArgs) =>
                HandleNativePackagerEvents(eventArgs, resultTask);
            // Exit only settles the outcome. Lines can still arrive after Exited, so the rest of
            // the output is read first; if no success or error line arrived, the run counts as failed.
            Exited += async (_, __) =>
            {
                process?.WaitForExit();
                resultTask.TrySetResult(false);
                if (await resultTask.Task)
                {
                    bundleTask.SetResult(null);
                }
                else
                {
                    bundleTask.SetException(new Exception());
                }
                watchmanServer.Stop();
            };
            Run();
            return bundleTask.Task;
        }


        /// <summary>
        /// Each line is matched without regard to case. The first call to TrySetResult wins, so the
        /// earliest success or error line decides the result. A line holding both the success
        /// marker and "error:" counts as success, because the success marker is checked first.
        /// </summary>
        protected virtual void HandleNativePackagerEvents(DataReceivedEventArgs eventArgs, TaskCompletionSource<bool> resultTask)
        {
            string logLine = eventArgs.Data;
            if (string.IsNullOrEmpty(logLine))
            {
                return;
            }

            if (logLine.ContainsIgnoreCase(NativePackagerUtils.BundleEvents.BUNDLE_BUILD_STARTED))
            {
                bundleBuildStopWatch.Start();
                return;
            }

            if (logLine.ContainsIgnoreCase(NativePackagerUtils.BundleEvents.BUNDLE_DONE_SUCCESSFULLY))
            {
                // Elapsed time is read before the stopwatch is reset. For example, a build that
                // started 4200 ms earlier reports 4200.
                analyticsEventManager.SendEvent(() =>
                    BundlingDoneAnalyticsEvent.ForSuccess(project.DeploymentID, false,
                        bundleBuildStopWatch.ElapsedMilliseconds, watchmanServer.IsSupported(), platform));
                bundleBuildStopWatch.Reset();
                resultTask.TrySetResult(true);
                return;
            }

            if (NativePackagerUtils.DetectError(logLine))
            {
                analyticsEventManager.SendEvent(() =>
                    BundlingDoneAnalyticsEvent.ForFailure(project.DeploymentID, false, "Bundling Error", logLine,
                        bundleBuildStopWatch.ElapsedMilliseconds, watchmanServer.IsSupported(), platform));
                bundleBuildStopWatch.Reset();
                resultTask.TrySetResult(false);
            }
        }

        /// <summary>
        /// Adds CI=true to the environment that the base class builds for the child process.
        /// </summary>
        protected override ProcessInfo ProcessInfo()
        {
            var processInfo = base.ProcessInfo();
            processInfo.EnvironmentVariables.Add("CI", "true");
            return processInfo;
        }
    }
}
