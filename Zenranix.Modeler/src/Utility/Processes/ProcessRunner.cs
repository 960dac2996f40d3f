using System;
using System.Diagnostics;
using System.Text;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.Processes
{
    /// <summary>
    /// Runs external programs (build tools, Java, node) with their output captured, and opens urls,
    /// files and folders with the programs the system has for them.
    /// </summary>
    [Service]
    internal class ProcessRunner : WhitelistAware, IProcessRunner
    {
        private readonly ILogger logger;

        public ProcessRunner(ILogManager logManager) : base(logManager)
        {
            logger = logManager.GetCurrentClassLogger();
        }

        public Process CreateProcess(ProcessInfo processInfo)
        {
            var startInfo = new ProcessStartInfo(processInfo.FileName, processInfo.Arguments ?? "")
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = processInfo.StandardInput != null,
                WorkingDirectory = processInfo.WorkingDirectory ?? "",
            };
            foreach (var variable in processInfo.EnvironmentVariables)
            {
                startInfo.EnvironmentVariables[variable.Key] = variable.Value;
            }
            return new Process { StartInfo = startInfo, EnableRaisingEvents = true };
        }

        /// <summary>
        /// Starts the process; the lines it writes go to the info's builders as they come.
        /// </summary>
        public void RunProcessAsynchronously(Process process, ProcessInfo processInfo)
        {
            Start(process, processInfo.StdoutBuilder, processInfo.StderrBuilder);
        }

        /// <summary>
        /// Runs the process to its end. The result holds the text of the info's builders, or of
        /// builders of its own where the info has none (one builder given for both streams keeps
        /// them in the order they came).
        /// </summary>
        public ProcessResult RunProcessSynchronously(ProcessInfo processInfo)
        {
            var stdout = processInfo.StdoutBuilder ?? new StringBuilder();
            var stderr = processInfo.StderrBuilder ?? new StringBuilder();
            using (var process = CreateProcess(processInfo))
            {
                Start(process, stdout, stderr);
                if (processInfo.StandardInput != null)
                {
                    process.StandardInput.Write(processInfo.StandardInput);
                    process.StandardInput.Close();
                }
                process.WaitForExit();
                lock (stdout) lock (stderr)
                {
                    return new ProcessResult(process.ExitCode, stdout.ToString(), stderr.ToString());
                }
            }
        }

        /// <summary>
        /// False for no process (the runtime launcher forgets its process once it has exited).
        /// </summary>
        public bool IsProcessRunning(Process process)
        {
            try
            {
                return process != null && !process.HasExited;
            }
            catch (InvalidOperationException)
            {
                // Not started, or already disposed.
                return false;
            }
        }

        public void OpenUrl(string url)
        {
            Shell(url);
        }

        public void OpenTextFile(string filePath)
        {
            Shell(filePath);
        }

        public void OpenFolderInFileManager(string path)
        {
            Shell(path);
        }

        public void ShowFileInFileManager(string filePath)
        {
            Process.Start(new ProcessStartInfo("explorer.exe", $"/select,\"{filePath}\"") { UseShellExecute = true });
        }

        private void Start(Process process, StringBuilder stdout, StringBuilder stderr)
        {
            process.OutputDataReceived += (_, e) => Append(stdout, e.Data);
            process.ErrorDataReceived += (_, e) => Append(stderr, e.Data);
            logger.Debug($"Starting '{process.StartInfo.FileName}' {process.StartInfo.Arguments}");
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        private static void Append(StringBuilder builder, string line)
        {
            if (builder == null || line == null) return;
            lock (builder)
            {
                builder.AppendLine(line);
            }
        }

        private static void Shell(string target)
        {
            Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
        }
    }
}
