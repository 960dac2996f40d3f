/*
 * Runs the grunt tool installed under the tools directory as a child process against a deployment
 * directory, and returns success only when the process exits with code zero. RunGrunt builds the
 * process description, and GetGruntCommand picks the executable name for the current runtime. The
 * injected process runner does the blocking run, and the file system saves the combined output as
 * a log inside the deployment directory.
 */
using System;
using System.IO;
using System.Text;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Deployment
{
    [Service]
    public class GruntRunner : IGruntRunner
    {
        private readonly IProcessRunner processRunner;
        private readonly IFileSystem fileSystem;

        private static string GruntDir => Path.Combine(Locations.ToolsDir, "grunt");

        public GruntRunner([NotNull] IProcessRunner processRunner, [NotNull] IFileSystem fileSystem)
        {
            if (processRunner == null)
            {
                throw new ArgumentNullException(nameof(processRunner));
            }
            if (fileSystem == null)
            {
                throw new ArgumentNullException(nameof(fileSystem));
            }
            this.processRunner = processRunner;
            this.fileSystem = fileSystem;
        }

        public Result RunGrunt(string buildFilePath, string deploymentDir)
        {
            // The directory is checked before grunt starts because both the --deploymentDir
            // argument and the log path depend on it.
            if (!fileSystem.DirectoryExists(deploymentDir))
                throw new ArgumentException("Deployment directory does not exist.", nameof(deploymentDir));

            var processInfo = new ProcessInfo();

            processInfo.WorkingDirectory = GruntDir;
            // Prepending the grunt directory makes its tools win over same-named programs
            // elsewhere on PATH.
            processInfo.EnvironmentVariables.Add("PATH", GruntDir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            processInfo.FileName = GetGruntCommand();

            // --no-color prevents colors in the logging
            processInfo.Arguments = $"--no-color --deploymentDir=\"{deploymentDir}\"";
            processInfo.StdoutBuilder = new StringBuilder();
            // Sharing one builder merges stderr into stdout, so the log and the returned message
            // hold both streams.
            processInfo.StderrBuilder = processInfo.StdoutBuilder;
            var result = processRunner.RunProcessSynchronously(processInfo);

            // For example, a build file path of "app/build.xml" gives a log file named
            // "build_bundle_log.txt".
            var logFile = $"{Path.GetFileNameWithoutExtension(buildFilePath)}_bundle_log.txt";
            var logPath = Path.Combine(deploymentDir, "log", logFile);
            fileSystem.WriteAllText(logPath, result.StandardOutput);

            return Result.Conditional(result.ExitCode == 0, result.StandardOutput);
        }

        private static string GetGruntCommand()
        {
            // Under Mono the extensionless "grunt" script is used, and otherwise the Windows
            // "grunt.cmd" wrapper is used.
            var isMono = Type.GetType("Mono.Runtime") != null;
            return Path.Combine(Path.Combine(GruntDir, "node_modules", ".bin"), isMono ? "grunt" : "grunt.cmd");
        }
    }
}
