/*
 * Owns the packager processes for one running Modeler. It keeps at most one long-lived serving
 * packager for the current project, and runs one-off bundling for iOS and Android. StartServing
 * replaces any stopped serving packager and opens a new log file. It forwards error lines and
 * exits as the ServingPackagerFailed and ServingPackagerStopped events, and turns a failed start
 * into an exception that carries the log contents. BundleIOS and BundleAndroid prepare their
 * directories and call Bundle. Bundle runs a BundlingPackager and then a BuildingHermes builder on
 * the resulting bundle file, with both writing to the same log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Deployment.Native;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.WebUI.Deployment.Native.Options;
using Zenranix.Modeler.WebUI.Native.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using ProjectUtil = Zenranix.Modeler.WebUI.Projects.ProjectUtil;

namespace Zenranix.Modeler.WebUI.Deployment.Native.Packager
{
    [Service]
    internal class NativePackagerManager : INativePackagerManager, IDisposable
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProcessRunner processRunner;
        private readonly IProjectManager projectManager;
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// Host comes from the option as given and may be null; port falls back to "8083" when its
        /// option is unset.
        /// </summary>
        private readonly string host;
        private readonly string port;

        /// <summary>
        /// Kept after it stops, so IsServing checks IsRunning instead of testing for null.
        /// </summary>
        [CanBeNull] private ServingPackager servingPackager;
        [CanBeNull] private TextWriter servingLogWriter;

        private const int START_TIMEOUT = 5 * 60 * 1000; // 5 minutes

        public NativePackagerManager(IProcessRunner processRunner, IProjectManager projectManager, IFileSystem fileSystem,
            IOptionProvider optionProvider, IModelerSettingsManager modelerSettingsManager, IAnalyticsEventManager analyticsEventManager)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.processRunner = processRunner;
            this.projectManager = projectManager;
            this.fileSystem = fileSystem;
            this.modelerSettingsManager = modelerSettingsManager;
            host = optionProvider.Options.GetOptionValue<NativePackagerHostOption>();
            port = optionProvider.Options.GetOptionValue<NativePackagerPortOption>() ?? "8083";
        }

        public event Action ServingPackagerStopped;
        public event Action ServingPackagerFailed;

        /// <summary>
        /// False when no serving packager has been created, or when its process has exited.
        /// </summary>
        public bool IsServing => servingPackager?.IsRunning ?? false;

        /// <summary>
        /// Requires at least one native profile in the project's navigation as well as the setting
        /// being enabled.
        /// </summary>
        public bool ShouldStartServing => ProjectUtil.GetNavigation(projectManager.Project).NativeProfiles.Any()
            && modelerSettingsManager.Settings.EnableNativePackager;

        /// <summary>
        /// Built from the static ServingPackager members, so the text is available without a
        /// running packager.
        /// </summary>
        public string ServeConsoleCommand => NativePackager.GetConsoleCommand(
            ServingPackager.GetCommand,
            ServingPackager.GetProcessArguments(projectManager.Project, host, port)
        );

        /// <summary>
        /// No-op while a packager is running. Otherwise the old packager and log writer are
        /// released first, so each start gets a fresh process and log file.
        /// </summary>
        public async Task StartServing()
        {
            if (IsServing)
            {
                return;
            }

            servingPackager?.Dispose();
            servingLogWriter?.Close();
            
            string logPath = NativeUILocations.GetPackagerServeLogFilePath(projectManager.Project);
            servingLogWriter = PackagerLog(logPath);
            servingPackager = new ServingPackager(processRunner, projectManager.Project, host, port,
                NativeUILocations.GetCacheDirectory(projectManager.Project),
                servingLogWriter, analyticsEventManager);
            servingPackager.OutputDataReceived += LogLineReceived;
            servingPackager.ErrorDataReceived += LogLineReceived;
            servingPackager.Exited += Exited;

            // The start fails on timeout, or if the process exits before reporting that
            // initialization started. Stopping first closes the log writer, and the log text then
            // becomes the exception message.
            try
            {
                await servingPackager.Start(START_TIMEOUT);
            }
            catch
            {
                await StopServing();
                throw new UnableToStartNativePackagerException(fileSystem.ReadAllText(logPath));
            }
        }

        /// <summary>
        /// Does nothing if serving was never started. Stop marks the shutdown as requested, so the
        /// exit that follows is not treated as a failed start.
        /// </summary>
        public async Task StopServing()
        {
            if (servingPackager == null)
            {
                return;
            }

            await servingPackager.Stop();
            servingLogWriter?.Close();
        }

        /// <summary>
        /// Raised once per matching line, so a single failure can fire ServingPackagerFailed
        /// several times.
        /// </summary>
        private void LogLineReceived(object sender, DataReceivedEventArgs receivedLine)
        {
            if (NativePackagerUtils.DetectError(receivedLine.Data))
            {
                ServingPackagerFailed?.Invoke();
            }
        }

        /// <summary>
        /// Fires on every exit, whether it was requested through StopServing or not.
        /// </summary>
        private void Exited(object sender, EventArgs __)
        {
            ServingPackagerStopped?.Invoke();
        }

        /// <summary>
        /// For iOS the bundle file and its assets share one directory. Any failure is rewrapped
        /// with the log path.
        /// </summary>
        public async Task BundleIOS(IProject project)
        {
            string bundleDirectory = NativeUILocations.GetIOSReleaseBundleDirectory(project);
            fileSystem.CreateDirectory(bundleDirectory);
            string logPath = NativeUILocations.GetPackagerBundleIOSLogFilePath(project);
            try
            {
                await Bundle(project, logPath, "ios", "index.ios.bundle", bundleDirectory, bundleDirectory).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                throw new DeploymentException(
                    $"Packaging iOS failed, check {logPath} for more info.", e.ToString());
            }
        }

        /// <summary>
        /// For Android the bundle goes into the res directory and the assets into the prod res
        /// directory. Both directories are created up front.
        /// </summary>
        public async Task BundleAndroid(IProject project)
        {
            var (releaseBundleDirectory, resDirectory, prodResDirectory) =
                NativeUILocations.GetAndroidReleaseBundleDirectories(project);
            fileSystem.CreateDirectory(resDirectory);
            fileSystem.CreateDirectory(prodResDirectory);
            string logPath = NativeUILocations.GetPackagerBundleAndroidLogFilePath(project);
            try
            {
                await Bundle(project, logPath, "android", "index.android.bundle", resDirectory, prodResDirectory).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                throw new DeploymentException(
                    $"Packaging Android failed, check {logPath} for more info.", e.ToString());
            }
        }

        /// <summary>
        /// For example, bundleDirectory D and platform "ios" give bundlePath D/index.ios.bundle. A
        /// null assetsDirectory falls back to bundleDirectory.
        /// </summary>
        private async Task Bundle(IProject project, string logPath, string platform, string bundleName, string bundleDirectory, [CanBeNull] string assetsDirectory)
        {
            string bundlePath = Path.Combine(bundleDirectory, bundleName);
            var cacheDirectory = NativeUILocations.GetCacheDirectory(project, platform);
            var logWriter = PackagerLog(logPath);
            try
            {
                using (var packager = new BundlingPackager(processRunner, project, platform, bundlePath, assetsDirectory ?? bundleDirectory, cacheDirectory,
                    logWriter, analyticsEventManager))
                {
                    // The per-platform cache is cleared before each run, so the bundle is built
                    // without earlier cached state.
                    fileSystem.DeleteDirectory(cacheDirectory);
                    await packager.CreateBundle().ConfigureAwait(false);
                }

                var defaultNativeProfile = ProjectUtil.GetNavigation(project).NativeProfiles.First();
                // Runs only after bundling succeeded and its packager was disposed, and works on
                // the bundle file just written. A bundling failure skips this step.
                using (var builder = new BuildingHermes(processRunner, project, bundlePath, logWriter))
                {
                    builder.Build();
                }
            }
            finally
            {
                // The log file is closed whether bundling or building succeeded or threw.
                if (logWriter != null)
                {
                    logWriter.Dispose();
                }
            }
        }

        /// <summary>
        /// AutoFlush makes each line reach the file as it is written, so the file can be read while
        /// the writer is still open.
        /// </summary>
        private StreamWriter PackagerLog(string logPath)
        {
            StreamWriter logWriter = fileSystem.OpenNewTextFileForWriting(logPath);
            logWriter.AutoFlush = true;
            return logWriter;
        }
        
        /// <summary>
        /// Closes the serving log and disposes the packager without awaiting StopServing.
        /// </summary>
        public void Dispose()
        {
            servingLogWriter?.Close();
            servingPackager?.Dispose();
        }
    }
}
