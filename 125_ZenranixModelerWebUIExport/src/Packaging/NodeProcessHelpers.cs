using System;
using System.IO;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.WebUI.Export.Packaging
{
	internal static class NodeProcessHelpers
	{
		private static string NodeDirectory => Path.Combine(Locations.ToolsDir, "node");

		/// <summary>
		/// Runs a script under the bundled node directory; the script path is quoted so spaces
		/// survive, and that directory is appended to PATH using the separator for the current
		/// runtime. Without a working directory the script runs in the node directory; node
		/// options (e.g. a memory limit) go before the script.
		/// </summary>
		public static ProcessInfo NodeScriptProcess(string path, string arguments = "", string workingDirectory = null, string nodeOptions = "") => new ProcessInfo
		{
			WorkingDirectory = workingDirectory ?? NodeDirectory,
			FileName = Path.Combine(NodeDirectory, ProcessHelper.IsRunningOnMono ? "node" : "node.exe"),
			Arguments = (string.IsNullOrEmpty(nodeOptions) ? "" : nodeOptions + " ") + "\"" + Path.Combine(NodeDirectory, path) + "\" " + arguments,
			EnvironmentVariables =
			{
				{"PATH", Environment.GetEnvironmentVariable("PATH") + (ProcessHelper.IsRunningOnMono ? ":" : ";") + NodeDirectory}
			}
		};
	}

	internal class PrecacheEntry
	{
		public string url { get; set; }
		public string revision { get; set; }
	}
}
