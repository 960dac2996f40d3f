/*
 * Runs the Grunt build through Node inside an existing deployment directory and waits for it to
 * finish. It saves everything Grunt printed to a log file under that directory. It then returns a
 * result based on the exit code, carrying the same output.
 */
using MoreLinq;
using System;
using System.Text;
using System.Text.RegularExpressions;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.Utility;
using System.IO;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.WebUI.Export.Packaging
{
	[Service]
	public class GruntRunner : IGruntRunner
	{
		private readonly IProcessRunner processRunner;
		private readonly IFileSystem fileSystem;

		public GruntRunner(IProcessRunner processRunner, IFileSystem fileSystem)
		{
			this.processRunner = processRunner;
			this.fileSystem = fileSystem;
		}

		public Result RunGrunt(string buildFilePath, string deploymentDir)
		{
			if (!fileSystem.DirectoryExists(deploymentDir))
			{
				throw new ArgumentException("Deployment directory does not exist.", nameof(deploymentDir));
			}

			var processInfo = NodeProcessHelpers.NodeScriptProcess(
				"node_modules/grunt/bin/grunt",
				$@"--no-color --deploymentDir=""{EscapeQuotedArgument(deploymentDir)}""",
				null,
				"--max-old-space-size=1024"
			);

			var stdoutBuilder = new StringBuilder();
			// Both streams feed one builder, so stderr lines are interleaved into StandardOutput
			// and reach both the log and the result text.
			processInfo.StderrBuilder = processInfo.StdoutBuilder = stdoutBuilder;

			var processResult = processRunner.RunProcessSynchronously(processInfo);

			// For buildFilePath "C:\p\App.mpr" the log is deploymentDir\log\App_bundle_log.txt. It
			// is written whether Grunt succeeded or not.
			var logFilename = Path.GetFileNameWithoutExtension(buildFilePath) + "_bundle_log.txt";
			var logPath = Path.Combine(deploymentDir, "log", logFilename);
			fileSystem.WriteAllText(logPath, processResult.StandardOutput);

			return Result.Conditional(processResult.ExitCode == 0, processResult.StandardOutput);
		}

		/// <summary>
		/// Doubles backslashes that precede a quote and escapes the quote, then doubles trailing
		/// backslashes so the added closing quote still ends the argument: "C:\dir\" becomes
		/// "C:\dir\\".
		/// </summary>
		private static string EscapeQuotedArgument(string value)
		{
			var escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
			return Regex.Replace(escaped, @"(\\+)$", "$1$1");
		}
	}
}
