using System.Collections.Generic;
using System.Text;

namespace Zenranix.Modeler.Utility.Processes
{
    /// <summary>
    /// What IProcessRunner starts: the program, its arguments, folder and extra environment, and
    /// optional builders that receive the lines it writes to stdout and stderr (one builder may
    /// serve both).
    /// </summary>
    public class ProcessInfo
    {
        public string FileName { get; set; }

        public string Arguments { get; set; }

        public string WorkingDirectory { get; set; }

        public IDictionary<string, string> EnvironmentVariables { get; } = new Dictionary<string, string>();

        public StringBuilder StdoutBuilder { get; set; }

        public StringBuilder StderrBuilder { get; set; }

        /// <summary>
        /// Text written to the process's stdin (which is then closed) when it is run synchronously.
        /// </summary>
        public string StandardInput { get; set; }
    }

    /// <summary>
    /// The exit code and captured output of a process IProcessRunner ran to its end.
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
}
