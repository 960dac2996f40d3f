/*
 * Runs the plugin widget command-line tools "bundler" and "installer" from the node_modules/.bin
 * folder of the installed modeler tools. Each run blocks until the tool exits. Stdout and stderr
 * are merged, written to deployment/log/plugin_widgets_{command}_log.txt under the project
 * directory, and returned as a Result that succeeds only on exit code zero. RunBundler first packs
 * the project directory and the widget list into one JSON argument, and RunCommand quotes every
 * argument so the tool receives it as a single string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Deployment
{
    [Service]
    public class PluginWidgetsRunner : IPluginWidgetsRunner
    {
        private readonly IProcessRunner processRunner;
        private readonly IFileSystem fileSystem;

        public PluginWidgetsRunner([NotNull] IProcessRunner processRunner, [NotNull] IFileSystem fileSystem)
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

        public Result RunBundler(string projectDir, IEnumerable<PluginWidgetType> widgets)
        {
            var args = JsonConvert
                .SerializeObject(new { projectDir, widgets = widgets.Select(w => w.Name + "@" + w.Version) })
                .Replace("\"", "'");
            return RunCommand("bundler", args, projectDir);
        }

        public Result RunInstaller(string projectDir)
        {
            // The installer takes the project directory itself as its only argument.
            return RunCommand("installer", projectDir, projectDir);
        }

        private Result RunCommand(string command, string arguments, string projectDir)
        {
            var processInfo = new ProcessInfo();
            var workingDir = GetCommandsWorkingDir();
            // Outside Mono the .cmd wrapper of the command is launched, and under Mono the
            // extensionless script is launched.
            processInfo.FileName = Path.Combine(workingDir, IsMono() ? command : $"{command}.cmd");
            processInfo.WorkingDirectory = workingDir;
            processInfo.EnvironmentVariables.Add("PATH", workingDir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            processInfo.Arguments = QuoteArgument(arguments);
            processInfo.StdoutBuilder = new StringBuilder();
            processInfo.StderrBuilder = processInfo.StdoutBuilder;
            var result = processRunner.RunProcessSynchronously(processInfo);
            // Each command writes its own log file, so a bundler run and an installer run do not
            // overwrite each other's output.
            var outputLog = Path.Combine(projectDir, "deployment", "log", $"plugin_widgets_{command}_log.txt");
            fileSystem.WriteAllText(outputLog, result.StandardOutput);
            return Result.Conditional(result.ExitCode == 0, result.StandardOutput);
        }

        /// <summary>
        /// Quotes an argument by the usual Windows command-line rules. Backslashes that come before
        /// a double quote are doubled and the quote is escaped. Trailing backslashes are doubled so
        /// they cannot escape the closing quote. For example, say "hi" becomes "say \"hi\"", and
        /// C:\dir\ becomes "C:\dir\\". A null argument stays null.
        /// </summary>
        private static string QuoteArgument(string argument)
        {
            if (argument == null)
            {
                return null;
            }
            var escaped = Regex.Replace(argument, "(\\\\*)\"", "$1$1\\\"");
            escaped = Regex.Replace(escaped, "(\\\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }

        private static string GetCommandsWorkingDir()
        {
            return Path.Combine(Locations.ZenranixInstallDir, "modeler", "tools", "plugin_widgets", "node_modules", ".bin");
        }

        private static bool IsMono()
        {
            return Type.GetType("Mono.Runtime") != null;
        }
    }
}
