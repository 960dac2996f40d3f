using System.Diagnostics;
using System.Text;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace StartFromSpreadsheet.NodeJSProcess
{
    /// <summary>
    /// Exit code and captured output of a finished process.
    /// </summary>
    public class ProcessResult
    {
        public ProcessResult(int exitCode, string standardOutput, string standardError)
        {
            ExitCode = exitCode;
            StandardOutput = standardOutput;
            StandardError = standardError;
        }

        public int ExitCode { get; }
        public string StandardOutput { get; }
        public string StandardError { get; }
    }

    /// <summary>
    /// Runs a process to its end and captures both output streams.
    /// </summary>
    public class ProcessRunner
    {
        private readonly ILogService log;

        public ProcessRunner(ILogService log)
        {
            this.log = log;
        }

        public ProcessResult RunProcessSynchronously(ProcessStartInfo startInfo)
        {
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.CreateNoWindow = true;

            var standardOutput = new StringBuilder();
            var standardError = new StringBuilder();
            using var process = new Process { StartInfo = startInfo };
            // Both streams are read as they come, so a full pipe cannot stall the process.
            process.OutputDataReceived += (_, e) => { if (e.Data != null) standardOutput.AppendLine(e.Data); };
            process.ErrorDataReceived += (_, e) => { if (e.Data != null) standardError.AppendLine(e.Data); };

            log.Info($"Starting {startInfo.FileName} {startInfo.Arguments}");
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            process.WaitForExit();

            return new ProcessResult(process.ExitCode, standardOutput.ToString(), standardError.ToString());
        }
    }
}
