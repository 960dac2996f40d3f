/*
 * Starts, watches and stops a long-running React Native packager server, and runs one-off iOS and
 * Android bundle builds, each as a node process running the react-native CLI from the tools
 * directory. LaunchNative builds the process settings, wires output handlers, starts watchman and
 * the process, then blocks in EnsureStarted until the packager reports it is ready, exits, is
 * stopped, or times out. The output handler and Stop share the started and exitRequested flags
 * with that polling loop. Bundle builds run asynchronously and report completion through a Task.
 * Each process writes its output to its own log file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Deployment.Native;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.WebUI.Deployment.Native.Options;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
    /// <summary>
    /// Registered as a service and exposed through two interfaces, so one instance holds the single
    /// packager process and the last bundle process per platform.
    /// </summary>
    [Service]
    internal class NativePackager : INativePackager, INativeLauncher
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProcessRunner processRunner;
        private readonly IProjectManager projectManager;
        private readonly IFileSystem fileSystem;
        private readonly IWatchmanServer watchmanServer;
        /// <summary>
        /// Receives every stdout line of any process wired by EnableLogWriter, and is cleared when
        /// the packager process exits.
        /// </summary>
        private readonly StringBuilder output = new StringBuilder();
        private readonly string host;
        private readonly string port;
        /// <summary>
        /// Set by Stop so that EnsureStarted returns false instead of throwing when the process
        /// disappears during startup.
        /// </summary>
        private bool exitRequested;
        /// <summary>
        /// Set from the stdout handler once the ready line appears, and read by the EnsureStarted
        /// polling loop.
        /// </summary>
        private bool started;
        private Process runProcess;
        private Process bundleIOSProcess;
        private Process bundleAndroidProcess;
        /// <summary>
        /// Five minutes, in milliseconds, that EnsureStarted waits for the ready line.
        /// </summary>
        private const int START_TIMEOUT = 300000;

        public NativePackager(IProcessRunner processRunner, IProjectManager projectManager, IFileSystem fileSystem, IWatchmanServer watchmanServer, IOptionProvider optionProvider, IModelerSettingsManager modelerSettingsManager)
        {
            this.processRunner = processRunner;
            this.projectManager = projectManager;
            this.fileSystem = fileSystem;
            this.watchmanServer = watchmanServer;
            this.modelerSettingsManager = modelerSettingsManager;
            // A null host is allowed, because CreateProcessInfo drops null-valued arguments, so no
            // --host flag is passed.
            this.host = optionProvider.Options.GetOptionValue<NativePackagerHostOption>();
            this.port = optionProvider.Options.GetOptionValue<NativePackagerPortOption>() ?? "8083";
        }

        public event Action PackagerStopped;

        public event Action PackagerCompilationFailed;

        public bool ShouldRun()
        {
            // Both conditions must hold: the project navigation has at least one native profile,
            // and the setting is on.
            return Projects.ProjectUtil.GetNavigation(this.projectManager.Project).NativeProfiles.Any() && this.modelerSettingsManager.Settings.EnableNativePackager;
        }

        public ProcessInfo CreateProcessInfoForLaunch(IProject project)
        {
            // The same config file is passed to the start command here and to the bundle command
            // in Bundle.
            string packagerConfigFilePath = NativeUILocations.GetPackagerConfigFilePath(project);
            Dictionary<string, string> argumentDictionary = new Dictionary<string, string>()
            {
                { "host", this.host },
                { "port", this.port },
                { "config", packagerConfigFilePath }
            };

            // No output builder or cache folder is given, so stdout and stderr are not captured
            // into a builder and TEMP points at the project temp directory itself.
            return this.CreateProcessInfo("start", NativeUILocations.GetDeploymentDirectory(project), argumentDictionary);
        }

        public bool LaunchNative()
        {
            // A live process is reused, and true is returned without waiting for readiness again.
            if (this.runProcess != null && !this.runProcess.HasExited)
            {
                return true;
            }

            // Both flags are reset before the new process's handlers can set them, so values left
            // by a previous run are not used.
            this.started = false;
            this.exitRequested = false;
            ProcessInfo processInfo = this.CreateProcessInfoForLaunch(this.projectManager.Project);
            if (this.watchmanServer.IsSupported())
            {
                // Add watchman server path to PATH env variable
                processInfo.EnvironmentVariables.Add("PATH", $"{this.watchmanServer.Directory}{System.IO.Path.PathSeparator}{Environment.GetEnvironmentVariable("PATH")}");
            }
            // The log writer and the OutputDataReceived handlers must be attached before the
            // process is started below, or early lines would be missed.
            this.runProcess = this.processRunner.CreateProcess(processInfo);
            string logWriterPath = NativeUILocations.GetPackagerServeLogFilePath(this.projectManager.Project);
            StreamWriter logWriter = this.EnableLogWriter(this.runProcess, processInfo, logWriterPath);
            this.runProcess.OutputDataReceived += (_, receivedLine) =>
            {
                // Data is null when the stream ends, so that event is ignored.
                String receivedLineTrimmed = receivedLine.Data?.Trim();

                if(receivedLineTrimmed == null)
                {
                    return;
                }

                // This exact trimmed line is the only signal that the packager is ready to serve.
                if(receivedLineTrimmed == "Loading dependency graph, done.")
                {
                    this.started = true;
                }
                else if(receivedLineTrimmed.StartsWith("error:"))
                {
                    // Compilation errors only raise an event; the process keeps running and
                    // started is not changed.
                    PackagerCompilationFailed?.Invoke();
                }
            };
            // Runs for any exit, whether from Stop or from a crash, releasing the log file and
            // watchman.
            this.runProcess.Exited += (_, __) =>
            {
                CloseLogWriter(logWriter);
                this.watchmanServer.Stop();
                this.output.Clear();
            };
            try
            {
                this.watchmanServer.Start();
                this.processRunner.RunProcessAsynchronously(this.runProcess, processInfo);
            }
            catch
            {
                CloseLogWriter(logWriter);
                this.watchmanServer.Stop();
            }

            return EnsureStarted(logWriterPath);
        }

        /// <summary>
        /// Polls every 100 ms and checks, in order: timeout, stop request, process still alive,
        /// ready flag.
        /// </summary>
        private bool EnsureStarted(string logPath)
        {
            // Wall-clock start time; the elapsed time is measured against it on each pass.
            var stopwatch = DateTime.Now;

            while (true)
            {
                var elapsedTime = (DateTime.Now - stopwatch).TotalMilliseconds;

                if (elapsedTime >= START_TIMEOUT)
                {
                    // Stop kills the process and sets exitRequested before the exception is
                    // thrown, so the log read next holds the whole run.
                    this.Stop();
                    throw new UnableToStartNativePackagerException(this.fileSystem.ReadAllText(logPath));
                }

                // Checked before the liveness test, so a Stop from elsewhere during startup yields
                // false rather than an exception.
                if (this.exitRequested)
                {
                    return false;
                }

                var running = this.processRunner.IsProcessRunning(runProcess);
                if (!running)
                {
                    // The process ended without the ready line, so the log contents become the
                    // exception message.
                    throw new UnableToStartNativePackagerException(this.fileSystem.ReadAllText(logPath));
                }

                if (this.started)
                {
                    break;
                }

                Thread.Sleep(100);
            }

            return true;
        }

        /// <summary>
        /// Returns quietly when there is no live process. Otherwise it kills it, waits for exit and
        /// clears the field, so IsRunning and LaunchNative see no process.
        /// </summary>
        public void Stop()
        {
            if (this.runProcess == null || this.runProcess.HasExited)
            {
                return;
            }

            this.exitRequested = true;
            this.runProcess.Kill();
            this.runProcess.WaitForExit();
            this.runProcess.Dispose();
            this.runProcess = null;
            this.watchmanServer.Stop();

            // Raised only for an explicit stop, not when the process exits on its own.
            this.PackagerStopped?.Invoke();
        }

        public Task BundleIOS(string path)
        {
            // An iOS compile process is alreay running
            if (this.bundleIOSProcess != null && !this.bundleIOSProcess.HasExited)
            {
                // While a build is in progress, a completed task is returned at once rather than
                // the running build's task, so callers do not wait for that build.
                return Task.FromResult<object>(null);
            }

            Dictionary<string, string> platformArguments = new Dictionary<string, string>()
            {
                { "platform", "ios" },
                { "bundle-output", System.IO.Path.Combine(path, "index.ios.bundle") },
                { "assets-dest", path },
            };
            // Completed from the process Exited handler, so awaiting callers resume when node
            // exits.
            TaskCompletionSource<object> bundlingCompleted = new TaskCompletionSource<object>();
            string logPath = NativeUILocations.GetPackagerBundleIOSLogFilePath(this.projectManager.Project);
            this.bundleIOSProcess = this.Bundle(platformArguments, logPath, "ios", (error) => {
                if (error)
                {
                    // The message points at the per-platform log file written by EnableLogWriter.
                    bundlingCompleted.SetException(new DeploymentException($"Packaging iOS failed, check {logPath} for more info.", String.Empty));
                }
                else
                {
                    bundlingCompleted.SetResult(null);
                }
            });

            return bundlingCompleted.Task;
        }

        /// <summary>
        /// Unlike iOS, the bundle file and the assets go to separate directories.
        /// </summary>
        public Task BundleAndroid(string bundlePath, string assetsPath)
        {
            // An Android compile process is already running
            if (this.bundleAndroidProcess != null && !this.bundleAndroidProcess.HasExited)
            {
                return Task.FromResult<object>(null);
            }

            // For example, bundlePath "out" gives bundle-output "out/index.android.bundle" on
            // Unix, and assets go to assetsPath unchanged.
            Dictionary<string, string> platformArguments = new Dictionary<string, string>()
            {
                { "platform", "android" },
                { "bundle-output", System.IO.Path.Combine(bundlePath, "index.android.bundle") },
                { "assets-dest", assetsPath },
            };
            TaskCompletionSource<object> bundlingCompleted = new TaskCompletionSource<object>();
            string logPath = NativeUILocations.GetPackagerBundleAndroidLogFilePath(this.projectManager.Project);
            this.bundleAndroidProcess = this.Bundle(platformArguments, logPath, "android", (error) => {
                if (error)
                {
                    bundlingCompleted.SetException(new DeploymentException($"Packaging Android failed, check {logPath} for more info.", String.Empty));
                }
                else
                {
                    bundlingCompleted.SetResult(null);
                }
            });

            return bundlingCompleted.Task;
        }

        public bool IsRunning()
        {
            return this.runProcess != null && !this.runProcess.HasExited;
        }

        /// <summary>
        /// The platform name doubles as the cache folder name, so iOS and Android builds get
        /// separate TEMP folders under the project temp directory.
        /// </summary>
        private Process Bundle(Dictionary<string, string> platformArguments, string logPath, string cacheFolder, Action<bool> exited)
        {
            string packagerConfigFilePath = NativeUILocations.GetPackagerConfigFilePath(this.projectManager.Project);

            Dictionary<string, string> argumentDictionary = new Dictionary<string, string>()
            {
                { "config", packagerConfigFilePath },
                { "dev", "false" },
                { "entry-file", NativeUILocations.GetIndexFilePath(this.projectManager.Project) }
            };

            // The platform's cache folder is removed before each build, so each bundle starts
            // without cached files from an earlier run.
            this.DeleteCacheFolder(cacheFolder);

            // ToDictionary throws on a repeated key, so platformArguments must not repeat config,
            // dev or entry-file.
            var mergedArgumentDictionary = argumentDictionary.Concat(platformArguments).ToDictionary(x => x.Key, x => x.Value);

            StringBuilder stringBuilder = new StringBuilder();
            // The shared builder collects both stdout and stderr, and the Exited handler scans it
            // for errors.
            ProcessInfo processInfo = this.CreateProcessInfo("bundle", NativeUILocations.GetDeploymentDirectory(this.projectManager.Project), mergedArgumentDictionary, stringBuilder, cacheFolder);
            Process process = this.processRunner.CreateProcess(processInfo);
            StreamWriter logWriter = this.EnableLogWriter(process, processInfo, logPath);

            process.Exited += (_, __) =>
            {
                CloseLogWriter(logWriter);
                // Failure is any case-insensitive "error" in the combined output. An "Error:" line
                // fails the build, and so does a path containing "errors".
                exited.Invoke(stringBuilder.ToString().ContainsIgnoreCase("error"));
            };

            try
            {
                this.processRunner.RunProcessAsynchronously(process, processInfo);
            }
            catch
            {
                CloseLogWriter(logWriter);
                // The writer is closed and the exception is rethrown, so BundleIOS and
                // BundleAndroid never get a process and the task is never created.
                throw;
            }

            return process;
        }
		
        /// <summary>
        /// Creates a new log file, writes the command line as its first line, and mirrors stdout
        /// and stderr into it; the caller owns closing the returned writer.
        /// </summary>
        private StreamWriter EnableLogWriter(Process process, ProcessInfo processInfo, string logPath)
        {
            StreamWriter logWriter = this.fileSystem.OpenNewTextFileForWriting(logPath);
            // Each line is flushed at once, so the log read by EnsureStarted after a failure holds
            // all output so far.
            logWriter.AutoFlush = true;
            logWriter.WriteLine(processInfo.FileName + " " + processInfo.Arguments + " " + Environment.NewLine);
            process.OutputDataReceived += (_, e) =>
            {
                // Lines can arrive after the Exited handler has closed the writer; the
                // ObjectDisposedException that WriteLine then throws is dropped by the empty
                // catch.
                try
                {
                    logWriter.WriteLine(e.Data);
                    output.Append(e.Data);
                }
                catch
                {
                }
            };
            process.ErrorDataReceived += (_, e) =>
            {
                try
                {
                    logWriter.WriteLine(e.Data);
                }
                catch
                {
                }
            };

            return logWriter;
        }

        /// <summary>
        /// Builds the node command line for a react-native CLI command, with each dictionary entry
        /// turned into a quoted flag.
        /// </summary>
        private ProcessInfo CreateProcessInfo(string command, string workingDirectory, Dictionary<string, string> argumentDictionary, StringBuilder stringBuilder = null, string cacheFolder = "")
        {
            // Under Mono the node binary has no .exe suffix.
            bool isMono = Type.GetType("Mono.Runtime") != null;
            string nodeLocation = System.IO.Path.Combine(Locations.ToolsDir, "node");
            // For example, host null, port 8083 and config "c.json" give --port "8083" --config
            // "c.json", because null values are skipped.
            string arguments = argumentDictionary.ToList().Where(pair => pair.Value != null)
                .Select(pair => $"--{pair.Key} \"{pair.Value}\"")
                .Separated(" ");

            ProcessInfo processInfo = new ProcessInfo();
            processInfo.WorkingDirectory = workingDirectory;
            processInfo.FileName = System.IO.Path.Combine(nodeLocation, isMono ? "node" : "node.exe");
            // The CLI script path is quoted, so a tools directory containing spaces stays a single
            // argument.
            processInfo.Arguments = $"\"{ System.IO.Path.Combine(nodeLocation, "node_modules", "react-native", "local-cli", "cli.js") }\" {command} {arguments}";
            processInfo.StdoutBuilder = stringBuilder;
            processInfo.StderrBuilder = stringBuilder;
            // TEMP is redirected to the project temp directory, or to a subfolder for bundle
            // builds, so that folder is what DeleteCacheFolder clears.
            processInfo.EnvironmentVariables.Add("TEMP", this.GetCacheFolderPath(cacheFolder));

            return processInfo;
        }

        private string GetCacheFolderPath(string cacheFolder = "")
        {
            // With the default empty name, Path.Combine returns the temp directory itself.
            return System.IO.Path.Combine(Locations.GetTempDirectory(this.projectManager.Project), cacheFolder);
        }

        /// <summary>
        /// Does nothing when the folder is absent.
        /// </summary>
        private void DeleteCacheFolder(string cacheFolder)
        {
            string cacheFolderPath = this.GetCacheFolderPath(cacheFolder);
            if (this.fileSystem.DirectoryExists(cacheFolderPath))
            {
                this.fileSystem.DeleteDirectory(cacheFolderPath);
            }
        }

        /// <summary>
        /// Close errors are ignored, because this runs from both the Exited handler and the
        /// start-failure paths.
        /// </summary>
        private static void CloseLogWriter(StreamWriter logWriter)
        {
            try
            {
                logWriter.Close();
            }
            catch(Exception _)
            {
            }
        }
    }
}
