/*
 * Runs the bundled Grunt tool as a child process for a deployment folder, with both the executable
 * and the working directory under the install directory's modeler/tools/grunt folder. Standard
 * output and error are gathered into one text. That text is written to a log file in the
 * deployment folder's log subfolder and returned in a success or failure result based on the exit
 * code.
 */
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Zenranix.Modeler.WebUI.Deployment
{
  public static class GruntUtil
  {
    public static Result RunGrunt(string buildFilePath, string deploymentDir)
    {
      var outputBuilder = new StringBuilder();

      var process = new Process
      {
        StartInfo = new ProcessStartInfo
        {
          FileName = GetGruntCommand(),
          WorkingDirectory = Path.Combine(Locations.ZenranixInstallDir, "modeler", "tools", "grunt"),
          Arguments = $"--no-color --deploymentDir=\"{deploymentDir}\"",
          CreateNoWindow = true,
          UseShellExecute = false,
          RedirectStandardOutput = true,
          RedirectStandardError = true
        }
      };

      // Have grunt's '.cmd' file use node and grunt from files located inside our expected working directory.
      process.StartInfo.EnvironmentVariables["PATH"] = $"{process.StartInfo.WorkingDirectory}{Path.PathSeparator}{process.StartInfo.EnvironmentVariables["PATH"]}";

      // Single outputBuilder shared between both Received callbacks.
      process.OutputDataReceived += (s, e) => { lock (outputBuilder) outputBuilder.AppendLine(e.Data); };
      process.ErrorDataReceived += (s, e) => { lock (outputBuilder) outputBuilder.AppendLine(e.Data); };

      process.Start();

      // Both streams are read asynchronously, and only after Start, so the child cannot block on a
      // full output or error pipe while WaitForExit is waiting.
      process.BeginOutputReadLine();
      process.BeginErrorReadLine();

      // The parameterless WaitForExit also waits for the redirected streams to reach their end, so
      // the builder is complete before it is read below.
      process.WaitForExit();

      // For example, a buildFilePath of "C:\x\app.json" gives "app_bundle_log.txt". WriteAllText
      // does not create the log folder, so that folder must already exist.
      var logFileName = $"{Path.GetFileNameWithoutExtension(buildFilePath)}_bundle_log.txt";

      File.WriteAllText(Path.Combine(deploymentDir, "log", logFileName), outputBuilder.ToString());

      return Result.Conditional(process.ExitCode == 0, outputBuilder.ToString());
    }

    private static string GetGruntCommand()
    {
      // Mono is detected by whether the Mono.Runtime type exists. On Mono the plain grunt script
      // is used; otherwise the grunt.cmd wrapper is used.
      bool isMono = Type.GetType("Mono.Runtime") != null;

      return Path.Combine(
        Path.Combine(new[]
        {
          Locations.ZenranixInstallDir, "modeler", "tools", "grunt",
          "node_modules", ".bin"
        }), isMono ? "grunt" : "grunt.cmd");
    }
  }
}
