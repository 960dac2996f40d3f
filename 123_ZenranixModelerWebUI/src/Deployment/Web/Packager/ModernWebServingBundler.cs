/*
 * Runs the project's web client bundler as a node child process and turns its output into a stream
 * of bundler statuses. Start builds the command line and creates the process. It wires the
 * process's stdout, stderr and Exited events into one replayed observable that becomes Status, and
 * connects it before the process runs. Output lines are parsed as JSON protocol messages, and
 * anything that is not a START, SUCCESS or ERROR message is dropped. Stop kills a live process,
 * GetPeakMemoryUsage samples it while it runs, and Dispose releases the last subscription and
 * process.
 */
using Zenranix.Modeler.Deployment.Web;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Common;
using Zenranix.Common.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.WebUI.Util;
using IProject = Zenranix.Modeler.Core.IProject;

namespace Zenranix.Modeler.WebUI.Deployment.Web.Packager
{
    [Service]
    public partial class ModernWebServingBundler : IModernWebServingBundler, IDisposable
    {
        public IObservable<ModernWebBundlerStatus> Status { get; private set; }


        public ModernWebServingBundler(IFileSystem fileSystem, IProcessRunner processRunner, IDialogs messageDialogs, IEnumerable<INetworkPathDriveMappingResolver> networkPathDriveMappingResolvers, IModelerSettingsManager modelerSettingsManager)
        {
            this.processRunner = processRunner;
            this.modelerSettingsManager = modelerSettingsManager;
            // Until the first Start, Status completes at once with no items; each Start replaces
            // it with a new stream, so callers must read it again after starting.
            this.Status = Observable.Empty<ModernWebBundlerStatus>();

            // Uses the first resolver that supports the current platform; when there is none the
            // option is empty and paths pass through unchanged.
            this.driveMappingResolver = Option.From(networkPathDriveMappingResolvers.FirstOrDefault(r => r.IsPlatformSupported));
        }

        /// <summary>
        /// Returns null for a null line (end of stream), for text that is not valid JSON and for
        /// any code other than START, SUCCESS or ERROR; Start filters these nulls out.
        /// </summary>
        private static ModernWebBundlerStatus OutputToStatus(string outputValue)
        {
            if (outputValue == null) return null;

            try
            {
                var protocolObject = JsonConvert.DeserializeObject<WebClientBundlerResponse>(outputValue);
                return protocolObject.Code switch
                {
                    "START" => new ModernWebBundlerStatus.Start(),
                    "SUCCESS" => new ModernWebBundlerStatus.Success(),
                    "ERROR" => new ModernWebBundlerStatus.Error(protocolObject.Payload),
                    _ => null
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Starts the web client bundler of the project's modern-web deployment folder with the node of the
        /// tools folder (as the native packager runs), in production or development mode; bundle
        /// optimizations follow the modeler's setting. Its output lines become Status (START, SUCCESS,
        /// ERROR), and its end an Exit status. A bundler still running is stopped first.
        /// </summary>
        public void Start(IProject project, bool isProduction)
        {
            // The old process is killed before its subscription and handle are disposed, so a
            // restart does not leave the previous node process running.
            Stop();
            internalSubscription?.Dispose();
            process?.Dispose();

            var deploymentDirectory = Zenranix.Modeler.WebUI.Export.Web.ModernWebUILocations.GetDeploymentDirectory(project);
            // Node does not resolve mapped network drives, so the real path is handed to it.
            deploymentDirectory = driveMappingResolver.Select(r => r.ResolveRealPath(deploymentDirectory)).ValueOrElse(() => deploymentDirectory);
            var nodeDirectory = Path.Combine(Zenranix.Modeler.Deployment.Locations.ToolsDir, "node");
            // Mono.Runtime resolves only under Mono, where the node binary has no .exe suffix.
            var isMono = Type.GetType("Mono.Runtime") != null;
            var bundlerScript = Path.Combine(deploymentDirectory, "node_modules", Zenranix.Modeler.WebUI.Export.Web.ModernWebUILocations.ROOT_PACKAGE_NAME, "bundler.js");
            // With isProduction true and bundle optimizations turned off, the arguments are the
            // quoted bundler.js path followed by --mode production --no-optimizations.
            var info = new ProcessInfo
            {
                WorkingDirectory = deploymentDirectory,
                FileName = Path.Combine(nodeDirectory, isMono ? "node" : "node.exe"),
                Arguments = $"\"{bundlerScript}\" --mode {(isProduction ? "production" : "development")}" +
                            (modelerSettingsManager.Settings.EnableBundleOptimizations ? "" : " --no-optimizations")
            };
            process = processRunner.CreateProcess(info);
            // Without this the Exited event is not raised, and no Exit status would be emitted.
            process.EnableRaisingEvents = true;

            // Standard output and standard error are merged, so protocol messages are picked up
            // from either stream.
            var output = Observable.FromEventPattern<DataReceivedEventHandler, DataReceivedEventArgs>(AddOutputHandler, RemoveOutputHandler)
                .Merge(Observable.FromEventPattern<DataReceivedEventHandler, DataReceivedEventArgs>(AddErrorHandler, RemoveErrorHandler))
                .Select(e => OutputToStatus(e.EventArgs.Data))
                .Where(status => status != null);
            // ExitCode is read at the moment the process reports its exit.
            var exit = Observable.FromEventPattern<EventHandler, EventArgs>(AddExitedHandler, RemoveExitedHandler)
                .Select(e => (ModernWebBundlerStatus)HandleExitEvent(e));
            // The stream is shared and replayed, so a subscriber that comes after the start still
            // sees the run's statuses from its first line.
            var status = output.Merge(exit).Replay();
            Status = status;
            // Connecting before RunProcessAsynchronously attaches the event handlers first, so no
            // early output line or exit is missed; the connection stays open until the next Start
            // or Dispose.
            internalSubscription = status.Connect();

            processRunner.RunProcessAsynchronously(process, info);
        }

        public void Stop()
        {
            // Does nothing before the first Start or once the process has ended.
            if (process == null || process.HasExited) return;
            process.EnableRaisingEvents = true;
            process.Kill();
        }

        public ModernWebBundlerMemoryUsage? GetPeakMemoryUsage()
        {
            // Needs a prior Start, because process is null before that; once the process has
            // ended, null is returned.
            if (process.HasExited) return null;

            // Peak virtual, paged and working-set sizes in bytes, as reported by Process.
            return new ModernWebBundlerMemoryUsage(process.PeakVirtualMemorySize64,
                process.PeakPagedMemorySize64,
                process.PeakWorkingSet64);
        }

        public void Dispose()
        {
            internalSubscription?.Dispose();
            process?.Dispose();
            GC.SuppressFinalize(this);
        }
        #region Observable helper methods
        private void AddExitedHandler(EventHandler x) => process.Exited += x;
        private void RemoveExitedHandler(EventHandler x) => process.Exited -= x;
        private ModernWebBundlerStatus.Exit HandleExitEvent(EventPattern<EventArgs> a) => new ModernWebBundlerStatus.Exit(process.ExitCode);
        private void AddOutputHandler(DataReceivedEventHandler x) => process.OutputDataReceived += x;
        private void RemoveOutputHandler(DataReceivedEventHandler x) => process.OutputDataReceived -= x;
        private void AddErrorHandler(DataReceivedEventHandler x) => process.ErrorDataReceived += x;
        private void RemoveErrorHandler(DataReceivedEventHandler x) => process.ErrorDataReceived -= x;
        #endregion
        #region Private fields
        private readonly IProcessRunner processRunner;
        private readonly Option<INetworkPathDriveMappingResolver> driveMappingResolver;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private Process process;
        [CanBeNull]
        private IDisposable internalSubscription;
        #endregion
    }
}
