using System.Diagnostics;

namespace StartFromSpreadsheet.NodeJSProcess
{
    public static class NodeProcessHelpers
    {
        /// <summary>
        /// The Node.js program: the NODE_EXE environment variable when set, else "node" on the PATH.
        /// </summary>
        public static string NodeExecutable =>
            Environment.GetEnvironmentVariable("NODE_EXE") is { Length: > 0 } nodeExe ? nodeExe : "node";

        /// <summary>
        /// Start info that runs the script with Node.js; the arguments follow the quoted script
        /// path as given.
        /// </summary>
        public static ProcessStartInfo NodeScriptProcess(string scriptPath, string arguments, string workingDirectory)
        {
            return new ProcessStartInfo(NodeExecutable, $"\"{scriptPath}\" {arguments}")
            {
                WorkingDirectory = workingDirectory
            };
        }
    }
}
