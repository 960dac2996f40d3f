using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.WebUI.Deployment.Native.Packager
{
    /// <summary>
    /// One run of the React Native command line (node cli.js &lt;command&gt; --key "value" ...) in the
    /// native deployment directory: ServingPackager keeps the development server running,
    /// BundlingPackager makes one release bundle. Every output line goes to the log writer and is
    /// handed on through OutputDataReceived and ErrorDataReceived.
    /// </summary>
    internal abstract class NativePackager : IDisposable
    {
        protected readonly IProcessRunner processRunner;
        protected readonly IProject project;
        protected readonly string cacheDirectory;
        [CanBeNull] protected readonly TextWriter logWriter;
        protected readonly IAnalyticsEventManager analyticsEventManager;
        protected readonly Stopwatch bundleBuildStopWatch = new Stopwatch();
        [CanBeNull] protected Process process;

        public event DataReceivedEventHandler OutputDataReceived;
        public event DataReceivedEventHandler ErrorDataReceived;
        public event EventHandler Exited;

        protected NativePackager(IProcessRunner processRunner, IProject project, string cacheDirectory,
            [CanBeNull] TextWriter logWriter, IAnalyticsEventManager analyticsEventManager)
        {
            this.processRunner = processRunner;
            this.project = project;
            this.cacheDirectory = cacheDirectory;
            this.logWriter = logWriter;
            this.analyticsEventManager = analyticsEventManager;
        }

        /// <summary>
        /// The command of the React Native command line, e.g. "start" or "bundle".
        /// </summary>
        protected abstract string Command { get; }

        /// <summary>
        /// The arguments every command takes: the packager configuration the exporter writes.
        /// </summary>
        protected virtual Dictionary<string, string> ProcessArguments => new Dictionary<string, string>
        {
            {"config", NativeUILocations.GetPackagerConfigFilePath(project)}
        };

        public static string WorkingDirectory(IProject project)
        {
            return NativeUILocations.GetDeploymentDirectory(project);
        }

        private static string NodeExecutable => Path.Combine(Locations.NodeDir, Type.GetType("Mono.Runtime") != null ? "node" : "node.exe");

        private static string CliScript => Path.Combine(Locations.NodeDir, "node_modules", "react-native", "local-cli", "cli.js");

        /// <summary>
        /// Pairs with a null value are left out, so an unset host drops --host entirely. Each value
        /// is quoted, for example --port "8083".
        /// </summary>
        private static string GetArguments(string command, Dictionary<string, string> arguments)
        {
            var options = arguments.Where(pair => pair.Value != null).Select(pair => $"--{pair.Key} \"{pair.Value}\"");
            return $"\"{CliScript}\" {command} {string.Join(" ", options)}";
        }

        /// <summary>
        /// The whole command line, for a user who wants to run the packager in a console.
        /// </summary>
        public static string GetConsoleCommand(string command, Dictionary<string, string> arguments)
        {
            return $"\"{NodeExecutable}\" {GetArguments(command, arguments)}";
        }

        /// <summary>
        /// TEMP points at the packager's cache directory, which keeps the caches of the serving
        /// packager and of each platform's bundle apart.
        /// </summary>
        protected virtual ProcessInfo ProcessInfo()
        {
            var processInfo = new ProcessInfo
            {
                FileName = NodeExecutable,
                Arguments = GetArguments(Command, ProcessArguments),
                WorkingDirectory = WorkingDirectory(project)
            };
            processInfo.EnvironmentVariables.Add("TEMP", cacheDirectory);
            return processInfo;
        }

        /// <summary>
        /// Starts the process and returns at once; the outcome arrives through the events.
        /// </summary>
        protected void Run()
        {
            var processInfo = ProcessInfo();
            WriteLog(processInfo.FileName + " " + processInfo.Arguments + Environment.NewLine);
            process = processRunner.CreateProcess(processInfo);
            process.EnableRaisingEvents = true;
            process.OutputDataReceived += (sender, eventArgs) =>
            {
                WriteLog(eventArgs.Data);
                OutputDataReceived?.Invoke(sender, eventArgs);
            };
            process.ErrorDataReceived += (sender, eventArgs) =>
            {
                WriteLog(eventArgs.Data);
                ErrorDataReceived?.Invoke(sender, eventArgs);
            };
            process.Exited += (sender, eventArgs) => Exited?.Invoke(this, eventArgs);
            processRunner.RunProcessAsynchronously(process, processInfo);
        }

        /// <summary>
        /// Lines can still arrive after the owner has closed the log, so write errors are ignored.
        /// </summary>
        private void WriteLog([CanBeNull] string line)
        {
            if (logWriter == null || line == null)
            {
                return;
            }
            try
            {
                logWriter.WriteLine(line);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ends the process, if it runs, and completes once it has exited.
        /// </summary>
        protected async Task Kill()
        {
            var running = process;
            if (running == null || running.HasExited)
            {
                return;
            }
            try
            {
                running.Kill();
            }
            catch (InvalidOperationException)
            {
                // Exited between the check and the kill.
            }
            await Task.Run(() => running.WaitForExit()).ConfigureAwait(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing || process == null)
            {
                return;
            }
            if (!process.HasExited)
            {
                try
                {
                    process.Kill();
                }
                catch (InvalidOperationException)
                {
                }
            }
            process.Dispose();
            process = null;
        }
    }
}
