using System;
using System.Diagnostics;
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
    /// <summary>
    /// The Watchman file watcher the native packager can use, taken from the tools directory. When
    /// the tools directory has no Watchman, it is not supported and Start and Stop do nothing.
    /// </summary>
    [Service]
    internal sealed class WatchmanServer : IWatchmanServer
    {
        private readonly object processLock = new object();
        private readonly IProcessRunner processRunner;
        private Process process;

        public WatchmanServer()
        {
        }

        /// <summary>
        /// The packagers each start their own Watchman, through their process runner, in the
        /// project's directory, which is what Watchman watches for them.
        /// </summary>
        internal WatchmanServer(IProcessRunner processRunner, IProject project)
        {
            this.processRunner = processRunner;
            WorkingDirectory = project.ProjectDir;
        }

        private string WorkingDirectory { get; }

        public string Directory => Path.Combine(Locations.ToolsDir, "watchman");

        private string Executable => Path.Combine(Directory, Type.GetType("Mono.Runtime") != null ? "watchman" : "watchman.exe");

        public bool IsSupported()
        {
            return File.Exists(Executable);
        }

        public void Start()
        {
            if (!IsSupported())
            {
                return;
            }
            lock (processLock)
            {
                if (process != null && !process.HasExited)
                {
                    return;
                }
                if (processRunner != null)
                {
                    var processInfo = new ProcessInfo { FileName = Executable, Arguments = "--foreground", WorkingDirectory = WorkingDirectory };
                    process = processRunner.CreateProcess(processInfo);
                    processRunner.RunProcessAsynchronously(process, processInfo);
                    return;
                }
                process = Process.Start(new ProcessStartInfo(Executable, "--foreground")
                {
                    WorkingDirectory = Directory,
                    UseShellExecute = false,
                    CreateNoWindow = true
                });
            }
        }

        public void Stop()
        {
            lock (processLock)
            {
                if (process == null)
                {
                    return;
                }
                try
                {
                    if (!process.HasExited)
                    {
                        process.Kill();
                    }
                }
                catch (InvalidOperationException)
                {
                    // Exited between the check and the kill.
                }
                process.Dispose();
                process = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
