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
		/// runtime.
		/// </summary>
		public static ProcessInfo NodeScriptProcess(string path, string arguments = "") => new ProcessInfo
		{
			WorkingDirectory = NodeDirectory,
			FileName = Path.Combine(NodeDirectory, ProcessHelper.IsRunningOnMono ? "node" : "node.exe"),
			Arguments = "\"" + Path.Combine(NodeDirectory, path) + "\" " + arguments,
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
