/*
 * Wraps a bundler service so that each build it performs is timed and reported as an analytics
 * event. Start launches the bundler, re-exposes its Status stream and subscribes to that stream. A
 * Start status starts a stopwatch, and a Success or Error status stops it and sends a success or
 * failure event with the elapsed time and peak memory. An Exit status counts as a failure unless
 * RequestStop was called first. The bundlerIsRunning flag is set after the first success and tells
 * analytics whether a build updated an already running project.
 */
using System;
using System.IO;
using System.Reactive.Linq;
using System.Diagnostics;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility.Processes;
using System.Linq;
using Zenranix.Modeler.Deployment.Web;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.WebUI.Analytics.Web;
using Zenranix.Modeler.WebUI.Projects;
using IProject = Zenranix.Modeler.Core.IProject;

namespace Zenranix.Modeler.WebUI.Deployment.Web.Packager
{
    [Service]
    public class ModernWebBundlerManager : IModernWebBundlerManager
    {
        private readonly IModernWebServingBundler bundler;
        private readonly IAnalyticsEventManager analyticsEventManager;
        /// <summary>
        /// Sent as updateRunningProject, so the first build of a run reports false and each later
        /// rebuild reports true.
        /// </summary>
        private bool bundlerIsRunning;
        private IDisposable analyticsSubscription;

        public IObservable<ModernWebBundlerStatus> Status { get; private set; }

        public bool RequestedToStop { get; private set; }

        public ModernWebBundlerManager(IModernWebServingBundler bundler, IAnalyticsEventManager analyticsEventManager)
        {
            this.bundler = bundler;
            this.analyticsEventManager = analyticsEventManager;
        }

        public void Start(IProject project, bool isProduction)
        {
            RequestedToStop = false;
            bundlerIsRunning = false; // The bundler starts running after the first build completes.

            // Drops the previous run's subscription so its stream can no longer send events once a
            // new run starts.
            analyticsSubscription?.Dispose();

            // One stopwatch serves every status of this run and is reset after each Success, Error
            // or Exit, so each duration covers one span; e.g. Start at 0 ms and Success at 4200 ms
            // reports 4200.
            var timer = new Stopwatch();

            bundler.Start(project, isProduction);
            // Read only after bundler.Start, since the shown bundler builds a new Status stream in
            // each Start.
            Status = bundler.Status;

            analyticsSubscription = bundler.Status.Subscribe(status =>
            {
                switch (status)
                {
                    case ModernWebBundlerStatus.Start _:
                        timer.Start();
                        break;
                    case ModernWebBundlerStatus.Success _:
                        timer.Stop();
                        SendAnalyticsSuccessEvent(project, timer.ElapsedMilliseconds, bundlerIsRunning,  bundler.GetPeakMemoryUsage());
                        timer.Reset();

                        // Successful start of the bundler implies that the running project (if any) has been updated.
                        bundlerIsRunning = true;
                        break;
                    case ModernWebBundlerStatus.Error error:
                        timer.Stop();
                        SendAnalyticsFailureEvent(project, timer.ElapsedMilliseconds,
                            error.ClientBundlerError.ToString(),
                            bundlerIsRunning,
                            bundler.GetPeakMemoryUsage());
                        timer.Reset();
                        break;
                    case ModernWebBundlerStatus.Exit _:
                        timer.Stop();
                        // We don't care about failures when the bundler is stopped by the user.
                        if (!RequestedToStop)
                        {
                            // Memory is passed as null because the process has already exited
                            // here.
                            SendAnalyticsFailureEvent(project, timer.ElapsedMilliseconds, "Bundler has stopped unexpectedly", bundlerIsRunning, null);
                        }

                        timer.Reset();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(status), status, null);
                }
            });
        }

        public void RequestStop()
        {
            // The flag is set before the kill so that the Exit status the kill produces is not
            // reported as an unexpected stop.
            RequestedToStop = true;
            bundler.Stop();
        }

        private void SendAnalyticsSuccessEvent(IProject project, long duration, bool updateRunningProject, ModernWebBundlerMemoryUsage? peakMemoryUsage)
        {
            var webUISettings = project.Settings.GetPart<WebUIProjectSettingsPart>();
            // Bundle size is the total byte count of all files under the deployment directory's
            // dist folder; if dist does not exist, GetFolderSizeRecursive throws
            // DirectoryNotFoundException.
            var bundleDir = Path.Combine(WebUILocations.GetDeploymentDirectory(project), "dist");
            var bundleSize = GetFolderSizeRecursive(bundleDir);
            analyticsEventManager.SendEvent(() => BundlingDoneAnalyticsEvent.ForSuccess(project.DeploymentID, webUISettings.UseOptimizedClient, duration, updateRunningProject, bundleSize, peakMemoryUsage));
        }
        
        private void SendAnalyticsFailureEvent(IProject project, long duration, string message, bool updateRunningProject, ModernWebBundlerMemoryUsage? peakMemoryUsage)
        {
            var webUISettings = project.Settings.GetPart<WebUIProjectSettingsPart>();

            // Failures carry a bundle size of 0 and OperationResult.Failure, and the event is
            // handed to SendEvent as a factory callback.
            analyticsEventManager.SendEvent(() =>
                BundlingDoneAnalyticsEvent.ForFailure(project.DeploymentID,
                    webUISettings.UseOptimizedClient, duration, updateRunningProject, OperationResult.Failure, 0L, message, peakMemoryUsage));
        }

        /// <summary>
        /// Adds the lengths of this folder's files to the sizes of its subfolders, found
        /// recursively; e.g. 100 bytes here plus a subfolder holding 50 bytes gives 150. A missing
        /// folder throws.
        /// </summary>
        private static long GetFolderSizeRecursive(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                throw new DirectoryNotFoundException($"The folder '{folderPath}' does not exist.");
            }

            var fileSize = Directory.GetFiles(folderPath)
                .Select(file => new FileInfo(file))
                .Select(fileInfo => fileInfo.Length)
                .Sum();

            var directories = Directory.GetDirectories(folderPath);

            return fileSize + directories.Sum(GetFolderSizeRecursive);
        }
    }
}
