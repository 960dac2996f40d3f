/*
 * Runs the plugin widget bundler and installer command-line tools from the Zenranix install's tool
 * directory. RunBundler and RunInstaller only build their argument strings; both hand off to
 * RunCommand. RunCommand starts the tool and collects its standard output and error into one
 * buffer. It blocks until the tool exits, writes the buffer to a log file under the project's
 * deployment/log folder and turns the exit code into a Result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Deployment
{
    public static class PluginWidgetsUtil
    {
        public static Result RunBundler(string projectDir, IEnumerable<PluginWidgetType> widgets)
        {
            // The widget list is serialized as "Name@Version" strings next to the project path.
            // Double quotes become single quotes so the whole JSON text can sit inside one pair of
            // double quotes as a single command-line argument.
            string arguments = JsonConvert.SerializeObject(new
            {
                modelDirPath = projectDir,
                widgets = widgets.Select(w => $"{w.Name}@{w.Version}")
            }).Replace("\"", "'");
            arguments = $"\"{arguments}\"";

            return RunCommand("bundler", arguments, projectDir);
        }

        public static Zenranix.Modeler.Utility.Result RunInstaller(string projectDir)
        {
            return RunCommand("installer", $"\"{projectDir}\"", projectDir);
        }

        private static Result RunCommand(string command, string arguments, string projectDir)
        {
            var outputBuilder = new StringBuilder();

            var process = new Process();
            process.StartInfo = new ProcessStartInfo
            {
                Arguments = arguments,
                FileName = Path.Combine(GetCommandsWorkingDir(), IsMono() ? command : $"{command}.cmd"),
                WorkingDirectory = GetCommandsWorkingDir(),
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Append command directory to PATH
            process.StartInfo.EnvironmentVariables["PATH"] = $"{process.StartInfo.WorkingDirectory}{Path.PathSeparator}{process.StartInfo.EnvironmentVariables["PATH"]}";
            // Output and error lines share one builder, so the log holds them interleaved in the
            // order the events arrive.
            process.OutputDataReceived += (s, e) => outputBuilder.AppendLine(e.Data);
            process.ErrorDataReceived += (s, e) => outputBuilder.AppendLine(e.Data);

            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // Blocks the caller until the tool has exited.
            process.WaitForExit();

            // The log file is written before the result is built, and the deployment/log folder
            // under the project must already exist.
            File.WriteAllText(Path.Combine(projectDir, "deployment", "log", $"plugin_widgets_{command}_log.txt"), outputBuilder.ToString());
            // Success depends only on exit code 0; the collected output is passed along in both
            // cases.
            return Result.Conditional(process.ExitCode == 0, outputBuilder.ToString());
        }

        private static string GetCommandsWorkingDir()
        {
            return Path.Combine(Locations.ZenranixInstallDir, "modeler", "tools", "plugin_widgets", "node_modules", ".bin");
        }

        private static bool IsMono()
        {
            // Mono is detected by whether the Mono.Runtime type can be resolved.
            return Type.GetType("Mono.Runtime") != null;
        }
    }
}
