using System.IO;
using System.Linq;

namespace Zenranix.Modeler.Deployment
{
    /// <summary>
    /// What the run files tell the native packager about its environment. Written from its caller
    /// (RunFilesGenerator): Watchman is used when the install's tools folder holds it (as
    /// WatchmanServer looks for it) and the user name and app folder it watches are plain ASCII.
    /// </summary>
    internal static class NativePackagerUtil
    {
        public static bool IsWatchmanSupported(string userName, string projectDir, string installDir)
        {
            var executable = Path.Combine(Zenranix.Modeler.Projects.Locations.ToolsDir, "watchman", System.Type.GetType("Mono.Runtime") != null ? "watchman" : "watchman.exe");
            return File.Exists(executable) && new[] { userName, projectDir, installDir }.All(IsAscii);
        }

        private static bool IsAscii(string text) => text == null || text.All(c => c < 128);
    }
}
