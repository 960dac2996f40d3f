/*
 * Bundles a project's JavaScript actions by running webpack through Node with a fixed config file,
 * passing the quoted project directory and, for production builds, an extra prod env flag. The
 * result depends on the exit code.
 */
using System.Text.RegularExpressions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Deployment.JsActions;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Export.Packaging
{
	[Service]
	internal class JavaScriptActionsPackager : IJavaScriptActionsPackager
	{
		private readonly IProcessRunner processRunner;

		public JavaScriptActionsPackager(IProcessRunner processRunner)
		{
			this.processRunner = processRunner;
		}

		public Result Package(IProject project, bool production)
		{
			var processInfo = NodeProcessHelpers.NodeScriptProcess(
				"node_modules/webpack-cli/bin/cli.js",
				"--config webpack.jsactions.config.js --env project=\"" + EscapeQuotedArgument(project.ProjectDir) + "\" " + (production ? "--env prod" : ""),
				null,
				""
			);

			var processResult = processRunner.RunProcessSynchronously(processInfo);

			// Stdout and stderr are joined by a newline and trimmed, so an empty stream leaves no
			// stray blank line at either end.
			return Result.Conditional(processResult.ExitCode == 0, (processResult.StandardOutput + "\n" + processResult.StandardError).Trim());
		}

		private static string EscapeQuotedArgument(string value)
		{
			// Same escaping as the Grunt runner: a trailing backslash is doubled so the closing
			// quote is not swallowed.
			var escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
			return Regex.Replace(escaped, @"(\\+)$", "$1$1");
		}
	}
}
