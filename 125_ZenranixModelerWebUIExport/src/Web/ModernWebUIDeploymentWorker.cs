/*
 * Runs the modern web client's share of a deployment, one phase per DoWork call, and does nothing
 * unless the modern client is enabled or the optimized client is set to Yes. Clean deletes the
 * exported images and both the deployment and source deployment directories. TransformModel,
 * except when updating a running project, replaces the deployment directory with the source
 * deployment directory and then exports images. GenerateFiles exports microflows model, widgets,
 * pages, startup images and service worker and reports timing to analytics. Bundle, only in Run
 * mode, waits for the bundler and then deletes its intermediate inputs. The lastDeployedWidgets
 * field carries the exported widget packages from one deployment to the next.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Deployment.Web;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using MoreLinq;

using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.WebUI.Analytics.Web;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.ModelSDK.Client;
using ProjectUtil = Zenranix.Modeler.WebUI.Projects.ProjectUtil;
using Locations = Zenranix.Modeler.Projects.Locations;

namespace Zenranix.Modeler.WebUI.Export.Web
{
    [Service]
    internal class ModernWebUIDeploymentWorker : IDeploymentWorker
    {
        private readonly IFileSystem fileSystem;
        private readonly IModernFormExporter formExporter;
        private readonly IImageExporter imageExporter;
        private readonly IWidgetsBuilder widgetsBuilder;
        private readonly IMicroflowsModelGenerator microflowsModelGenerator;
        private readonly IAnalyticsEventManager analyticsEventManager;

        private readonly IModernWebBundlerManager bundlerManager;
        private readonly IServiceWorkerGenerator serviceWorkerGenerator;
        private readonly IDialogs dialogs;
        /// <summary>
        /// Widget packages exported by the last full widget export; an UpdateRunningProject
        /// deployment skips widget export when the used packages equal this list.
        /// </summary>
        private IEnumerable<WidgetPackage> lastDeployedWidgets;

        public ModernWebUIDeploymentWorker(
            IFileSystem fileSystem,
            IProcessRunner processRunner,
            IModernFormExporter formExporter,
            IImageExporter imageExporter,
            IWidgetsBuilder widgetsBuilder,
            IMicroflowsModelGenerator microflowsModelGenerator,
            IEnumerable<INetworkPathDriveMappingResolver> networkPathDriveMappingResolvers,
            IDevSettingsProvider devSettingsProvider,
            IAnalyticsEventManager analyticsEventManager,
            IModernWebBundlerManager bundlerManager,
            IServiceWorkerGenerator serviceWorkerGenerator,
            IDialogs dialogs)
        {
            this.fileSystem = fileSystem;
            this.formExporter = formExporter;
            this.imageExporter = imageExporter;
            this.widgetsBuilder = widgetsBuilder;
            this.microflowsModelGenerator = microflowsModelGenerator;
            this.analyticsEventManager = analyticsEventManager;
            this.bundlerManager = bundlerManager;
            this.serviceWorkerGenerator = serviceWorkerGenerator;
            this.dialogs = dialogs;
        }

        public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, Utility.Progress.IProgressInfo info)
        {
            var webUISettings = project.Settings.GetPart<WebUIProjectSettingsPart>();

            // Both the modern client flag and the optimized client setting are checked, so either
            // one alone is enough to run the phases below.
            if (!ModernWebClientUtil.IsModernClientEnabled(project) &&
                webUISettings.UseOptimizedClient != UseOptimizedClient.Yes)
            {
                return;
            }

            // UpdateRunningProject keeps the current deployment directory and only regenerates
            // files, so directory cleaning and the login file are skipped.
            bool updateRunningProject = settings.Mode == DeploymentMode.UpdateRunningProject;
            switch (phase)
            {
                case DeploymentPhase.Clean:
                    imageExporter.Clean();
                    CleanWebDeploymentDirectory(project, info);
                    CleanSourceWebDeploymentDirectory(project, info);
                    
                    break;
                case DeploymentPhase.TransformModel:
                    if (!updateRunningProject)
                    {
                        imageExporter.Clean();
                        CleanWebDeploymentDirectory(project, info);
                        // The deployment directory is deleted first, so the moved source directory
                        // takes the place of whatever an earlier deployment left there.
                        fileSystem.MoveDirectory(
                            WebUILocations.GetModernSourceDeploymentDirectory(project),
                            WebUILocations.GetDeploymentDirectory(project));
                    }
                    ExportImages(project);
                    break;
                case DeploymentPhase.GenerateFiles:
                    Export(project, info, webUISettings, settings, updateRunningProject);
                    break;
                case DeploymentPhase.Bundle:
                    // Only Run mode bundles; after a successful or failed bundle the intermediate
                    // sources are deleted, unless Bundle threw.
                    if (settings.Mode == DeploymentMode.Run)
                    {
                        Bundle(project, info, settings);
                        CleanUpDeploymentDirectory(project, info);
                    }
                    break;
            }
        }

        private void Export(IProject project,
            Utility.Progress.IProgressInfo info,
            WebUIProjectSettingsPart webUISettings,
            DeploymentSettings settings,
            bool updateRunningProject)
        {
            var exportStopWatch = new Stopwatch();
            exportStopWatch.Start();
            try
            {
                // The microflows model is exported before widgets and pages; a cancellation after
                // it returns without sending any analytics event.
                ExportMicroflowsModel(project, info);

                if (info.IsCancellationRequested)
                {
                    return;
                }
                // Widget and page results are kept to fill the success event; widgetsExported is 0
                // when an update found no widget changes.
                var widgetsExported = ExportWidgets(project, info, settings);

                ModernFormExportResult formExportResult =
                    ExportPages(project, info, settings, updateRunningProject);

                if (info.IsCancellationRequested)
                {
                    return;
                }

                ExportStartupImages(project);
                ExportServiceWorker(project, info, settings);

                // Unique unsupported widget names are taken per form document and then all counted
                // together, so a name found in two documents counts twice.
                var unsupportedWidgetsCount = project.GetAllStorageObjects<IFormBase>()
                    .Select(document =>
                    {
                        var unsupportedWidgets = document.GetUnsupportedWidgetsInModernClient();
                        return document.GetUnsupportedWidgetsUniqueNames(unsupportedWidgets);
                    })
                    .Flatten().Count();

                // The stopwatch is stopped before the event is built, so the reported time covers
                // only the export steps.
                exportStopWatch.Stop();
                // SendEvent is given a factory lambda rather than a built event.
                analyticsEventManager.SendEvent(() => ExportDoneAnalyticsEvent.ForSuccess(
                    project.DeploymentID,
                    webUISettings.UseOptimizedClient,
                    exportStopWatch.ElapsedMilliseconds,
                    updateRunningProject,
                    OperationResult.Success,
                    formExportResult.layoutsExported,
                    formExportResult.pagesExported,
                    widgetsExported,
                    unsupportedWidgetsCount,
                    formExportResult.nanoflowsExported));
            }
            catch (Exception e)
            {
                // On any failure a failure event with the exception message is sent, and the
                // exception is then rethrown unchanged to the caller.
                exportStopWatch.Stop();
                analyticsEventManager.SendEvent(() => ExportDoneAnalyticsEvent.ForFailure(
                    project.DeploymentID,
                    webUISettings.UseOptimizedClient,
                    exportStopWatch.ElapsedMilliseconds,
                    updateRunningProject,
                    OperationResult.Failure,
                    e.Message));
                throw;
            }
        }

        private void CleanWebDeploymentDirectory(IProject project, Utility.Progress.IProgressInfo info)
        {
            info.ReportMessage("Cleaning web deployment directory...");
            // Deletes the whole web deployment directory; Clean and TransformModel call this
            // before the directory is rebuilt.
            fileSystem.DeleteDirectory(WebUILocations.GetDeploymentDirectory(project));
        }

        private void CleanSourceWebDeploymentDirectory(IProject project, Utility.Progress.IProgressInfo info)
        {
            info.ReportMessage("Cleaning source web deployment directory...");
            fileSystem.DeleteDirectory(WebUILocations.GetModernSourceDeploymentDirectory(project));
        }

        /// <summary>
        /// Runs after bundling and removes the dojo source directory, the layouts, nanoflows, pages
        /// and widgets directories, and the listed build and start files in the deployment root.
        /// </summary>
        private void CleanUpDeploymentDirectory(IProject project, Utility.Progress.IProgressInfo info)
        {
            info.ReportMessage("Cleaning up source web deployment directory...");
            var dojoSourceDirectory = WebUILocations.GetDojoSourceDeploymentDirectory(project);
            fileSystem.DeleteDirectory(dojoSourceDirectory);
            var directoriesToCleanup = new[]
            {
                WebUILocations.GetLayoutsDeploymentDirectory(project),
                WebUILocations.GetNanoflowsDirectory(project),
                WebUILocations.GetPagesDeploymentDirectory(project),
                WebUILocations.GetWidgetsDeploymentDirectory(project)
            };

            foreach (var directoriesToCleanupElement in directoriesToCleanup)
            {
                fileSystem.DeleteDirectory(directoriesToCleanupElement);
            }

            var deploymentDirectory = WebUILocations.GetDeploymentDirectory(project);

            var filesToCleanup = new[]
            {
                "cachetag.txt",
                "package.json",
                "rollup.config.mjs",
                "start.bat",
                "start.ps1"
            };
            foreach(var fileToCleanup in filesToCleanup) {
                fileSystem.DeleteFile(System.IO.Path.Combine(deploymentDirectory, fileToCleanup));
            }
        }

        private ModernFormExportResult ExportPages(
            IProject project,
            Utility.Progress.IProgressInfo info,
            DeploymentSettings settings,
            bool updateRunningProject)
        {
            using (PerformanceLogger.Measure())
            {
                info.ReportMessage("Exporting pages...");
                // The login file is generated only on full deployments; an update of a running
                // project keeps the existing one.
                if (!updateRunningProject)
                {
                    new LoginFileGenerator(project).GenerateLoginFile();
                }
                using (PerformanceLogger.Measure("Export forms"))
                {
                    // The form exporter's result, with layout, page and nanoflow counts, is
                    // returned straight to Export for the analytics event.
                    return formExporter.ExportForms(project, info, settings, updateRunningProject);
                }
            }
        }

        private void ExportImages(IProject project)
        {
            using (PerformanceLogger.Measure())
            {
                // Image collections go to the image directory, while app icons go to the
                // deployment root.
                imageExporter.ExportImageCollections(project, WebUILocations.GetImageDeploymentDirectory(project));
                imageExporter.ExportAppIcons(project, WebUILocations.GetDeploymentDirectory(project));
            }
        }

        private void Bundle(IProject project, Utility.Progress.IProgressInfo info, DeploymentSettings settings)
        {
            using (PerformanceLogger.Measure())
            {
                var logFile = WebUILocations.GetAppBundleLogFilePath(project);

                info.ReportMessage("Bundling the app...");
                // Starts the bundler for this project, then the calling thread blocks below until
                // the bundler reports a final status.
                bundlerManager.Start(project, true);

                // Every second the cancellation flag is polled, and the bundler is asked to stop
                // once cancellation is requested, because the blocking wait below cannot see the
                // cancellation itself.
                var cancellationCheck = Observable
                   .Interval(TimeSpan.FromSeconds(1))
                   .Do(_ => {
                       if (info.IsCancellationRequested) {
                           bundlerManager.RequestStop();
                       }
                   })
                   .Subscribe();

                // Wait until the bundling is done
                var status = bundlerManager.Status.FirstAsync(
                        status => status is
                            ModernWebBundlerStatus.Error or
                            ModernWebBundlerStatus.Exit or
                            ModernWebBundlerStatus.Success)
                    .ToTask().ConfigureAwait(false).GetAwaiter().GetResult();
                
                // Polling is stopped once a final status arrives, so no stop request is sent after
                // the bundle is done.
                cancellationCheck.Dispose();

                // If the bundling failed show an error dialog (or throw an exception)
                // and cancel waiting for other deployment workers
                if (status is ModernWebBundlerStatus.Error error)
                {
                    // Console mode has no dialog, so the error is thrown as a DeploymentException
                    // carrying the short and full message.
                    if (settings.IsConsoleMode)
                    {
                        throw new DeploymentException(
                            error.ClientBundlerError.ShortMessage,
                            error.ClientBundlerError.Message);
                    }

                    dialogs.Error(error.ClientBundlerError.ShortMessage, error.ClientBundlerError.Message);
                    // Cancelling the progress stops the other deployment workers from waiting on
                    // this failed bundle.
                    info.RequestCancellation();
                }
                else if (status is ModernWebBundlerStatus.Exit exit)
                {
                    // An Exit status means the bundler process ended without reporting success or
                    // error, so deployment fails with its exit code.
                    throw new DeploymentException(
                        "Bundler unexpectedly quit. Exit code: " +
                        $"{exit.ExitCode}",
                        "");
                }
            }
        }

        private void ExportMicroflowsModel(IProject project, Utility.Progress.IProgressInfo info)
        {
            // The microflows model is needed only for microflow reachability analysis, so nothing
            // is generated when that setting is off.
            if (!ProjectUtil.GetWebUIPart(project.Settings).EnableMicroflowReachabilityAnalysis) return;

            using (PerformanceLogger.Measure())
            {
                info.ReportMessage("Exporting microflows model...");
                microflowsModelGenerator.Generate(project);
            }
        }

        private int ExportWidgets(IProject project, Utility.Progress.IProgressInfo info, DeploymentSettings settings)
        {
            using (PerformanceLogger.Measure())
            {
                bool updateRunningProject = settings.Mode == DeploymentMode.UpdateRunningProject;
                var usedWidgetPackages = ProjectUtil.GetUsedWidgetPackages(project, SupportedPlatform.Web).ToArray();
                // SequenceEqual depends on order, so packages [A, B] against a stored [B, A] count
                // as changed and are exported again.
                if (updateRunningProject && usedWidgetPackages.SequenceEqual(lastDeployedWidgets))
                {
                    // Early exit when no widget packages have been changed
                    return 0;
                }

                // The stored list is replaced before the widgets are prepared.
                lastDeployedWidgets = usedWidgetPackages;

                info.ReportMessage("Exporting pluggable web widgets...");
                var pluggableWidgetsSourceDirectory = WebUILocations.GetWidgetsDeploymentDirectory(project);
                widgetsBuilder.PrepareWidgets(usedWidgetPackages, pluggableWidgetsSourceDirectory);

                // The number of packages prepared is returned as the widget count for the
                // analytics event.
                return usedWidgetPackages.Length;
            }
        }

        private void ExportStartupImages(IProject project)
        {
            // The image exporter decides whether startup images apply to this project; when they
            // don't, no measurement is taken.
            if (!imageExporter.ShouldExportStartupImages(project))
            {
                return;
            }

            using (PerformanceLogger.Measure())
            {
                imageExporter.ExportStartupImages(
                    project, WebUILocations.GetImageDeploymentDirectory(project));
            }
        }

        private void ExportServiceWorker(IProject project, Utility.Progress.IProgressInfo info,
            DeploymentSettings settings)
        {
            using (PerformanceLogger.Measure())
            {
                // The generator decides from project and deployment settings whether an offline
                // service worker is needed.
                if (!serviceWorkerGenerator.ShouldBeGenerated(project, settings))
                {
                    return;
                }

                info.ReportMessage("Exporting offline service worker...");

                // The template comes from the tools directory, under node/service-worker/index.js,
                // and the generated file is written as service-worker.js in the deployment root.
                var inputFilePath = System.IO.Path.Combine(
                    Locations.ToolsDir, "node", "service-worker", "index.js");
                var outputFilePath = System.IO.Path.Combine(
                    WebUILocations.GetDeploymentDirectory(project), "service-worker.js");

                // Generation runs inside fileSystem.WithAllowedPath for the template path in the
                // tools directory.
                fileSystem.WithAllowedPath(inputFilePath, () =>
                {
                    serviceWorkerGenerator.Generate(project, inputFilePath, outputFilePath);
                });
            }
        }
    }
}
