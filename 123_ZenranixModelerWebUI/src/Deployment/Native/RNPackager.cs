/*
 * Runs the React Native packager with node from the tools directory, on port 8083, rooted at the
 * project directory and the native deployment directory. Start blocks until the output reports
 * that the dependency graph is loaded, or throws if the process exits first. After that, output
 * lines ending in ", done." raise PackagingCompleted. An exit not requested through Stop raises
 * PackagerCrashed with the collected output. The shared process field makes Start do nothing while
 * a packager is running.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Processes;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Deployment;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
    [Service]
    internal class RNPackager : IRNPackager
    {
        readonly IProcessRunner processRunner;
        readonly IProjectManager projectManager;

        public RNPackager(IProcessRunner processRunner, IProjectManager projectManager)
        {
            this.processRunner = processRunner;
            this.projectManager = projectManager;
        }

        readonly StringBuilder output = new StringBuilder();

        public event Action<string> PackagerCrashed;

        public event Action PackagingCompleted;

        bool exitRequested = false;

        Process process;

        public void Start()
        {
            // The Exited handler resets the field to null, so Start can launch the packager again
            // after the process ends.
            if (process != null)
                return;

            var startupCompleted = new TaskCompletionSource<int>();

            // The Mono.Runtime type exists only under Mono, and there the executable name has no
            // .exe suffix.
            bool isMono = Type.GetType("Mono.Runtime") != null;
            var reactNativeDirectory = Path.Combine(Locations.ToolsDir, "node");

            // Both directories are joined with commas into one --root argument; for example, roots
            // A and B give --root "A,B".
            var roots = new[] { projectManager.Project.ProjectDir, WebUILocations.GetNativeDeploymentDirectory(projectManager.Project) };
            var info = new ProcessInfo
            {
                WorkingDirectory = reactNativeDirectory,
                FileName = Path.Combine(reactNativeDirectory, isMono ? "node" : "node.exe"),
                Arguments = String.Format("node_modules/react-native/local-cli/cli.js start --port 8083 --host localhost --root \"{0}\"", roots.Separated(","))
            };
            process = processRunner.CreateProcess(info);
            process.OutputDataReceived += (object _, DataReceivedEventArgs receivedLine) =>
            {
                // Null data marks the end of the stream; every other line goes into output, which
                // the Exited handler reports and clears.
                if (receivedLine.Data == null)
                    return;

                output.Append(receivedLine.Data);

                // This line also ends with ", done.", but the return keeps it from raising
                // PackagingCompleted during startup.
                if (receivedLine.Data.Trim() == "Loading dependency graph, done.")
                {
                    startupCompleted.SetResult(0);
                    return;
                }

                if (receivedLine.Data.Trim().EndsWith(", done."))
                    PackagingCompleted?.Invoke();
            };
            process.Exited += (object _, EventArgs __) =>
            {
                var out_ = output.ToString();
                output.Clear();

                // An exit before startup faults the task, so the Wait in Start throws an
                // AggregateException that wraps the DeploymentException.
                if (!startupCompleted.Task.IsCompleted)
                    startupCompleted.SetException(new DeploymentException("Cannot start the packager.", $"Packager output:\n{out_}"));
                else if (!exitRequested)
                    PackagerCrashed?.Invoke(out_);
                else
                    exitRequested = false;

                process = null;
            };
            processRunner.RunProcessAsynchronously(process, info);
            startupCompleted.Task.Wait();
        }

        public void Stop()
        {
            if (process == null)
                return;

            // Set before Kill so that the Exited handler sees the exit as requested, stays silent,
            // and resets the flag.
            exitRequested = true;
            process.Kill();
        }
    }
}
