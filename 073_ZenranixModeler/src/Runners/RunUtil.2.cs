/*
 * Builds the JVM command-line options for starting the runtime from the active configuration and
 * its project, either as a list or as one string from GetJavaArgs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenranix.Common.Util;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Runners
{
	public static class RunUtil
	{
		public static IEnumerable<string> GetJavaArgsList(IConfiguration config, string javaExePath)
		{
			var args = new List<string>();
			var project = config.GetProject();

			var deploymentDir = project.DeploymentDir;

			args.Add("-Djava.net.preferIPv4Stack=true");
			args.Add("-DMX_LOG_LEVEL=INFO");
			// Native libraries come from two places, joined with ';' and quoted as one value: the
			// runtime's x64 or x86 lib folder, chosen by the bitness of the given Java executable,
			// and the deployment's userlib folder.
			var javaLibPath = PathUtil.ToUnixStyle(Path.Combine(Locations.RuntimeDir, "lib", GetLibDir(BinaryFileTypeUtil.GetBinaryType(javaExePath))));
			var javaUserLibPath = PathUtil.ToUnixStyle(Path.Combine(deploymentDir, "model", "lib", "userlib"));
			args.Add($"-Djava.library.path={QuotedPath($"{javaLibPath};{javaUserLibPath}")}");
			args.Add("-Dfile.encoding=UTF-8");
			args.Add("-Djava.io.tmpdir=" + QuotedPath(PathUtil.ToUnixStyle(Locations.GetJavaTempDirectory(project))));
			// A heap size of zero adds no -Xmx option; a size of 512 gives -Xmx512M.
			if (config.MaxJavaHeapSize != 0)
			{
				args.Add($"-Xmx{config.MaxJavaHeapSize}M");
			}
			// The extra parameters are trimmed and added as a single element, not split on spaces.
			if (config.ExtraJvmParameters.Trim() != "")
			{
				args.Add(config.ExtraJvmParameters.Trim());
			}

			return args;
		}

		private static string QuotedPath(string path)
		{
			return "\"" + path + "\"";
		}

		private static string GetLibDir(BinaryType binaryFileType) => binaryFileType == BinaryType.x64 ? "x64" : "x86";

		public static string GetJavaArgs(IConfiguration config, string javaExePath)
		{
			return GetJavaArgsList(config, javaExePath).Separated(" ");
		}
	}
}
