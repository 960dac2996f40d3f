using System;
using System.Runtime.InteropServices;

namespace Zenranix.Modeler.Utility.Processes
{
    public static class ProcessHelper
    {
        /// <summary>
        /// True when the program runs on the Mono runtime (not on the .NET Framework).
        /// </summary>
        public static bool IsRunningOnMono { get; } = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// The folder of a bundled tool (node, sass) for this machine, for example "win-x64" or
        /// "osx-arm64". Without hasArm64Build an Arm64 machine gets the x64 folder, which it runs
        /// under emulation.
        /// </summary>
        public static string GetPlatformSubfolder(bool hasArm64Build)
        {
            var osPrefix = RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? "osx"
                : RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ? "linux"
                : "win";
            var architecture = hasArm64Build && RuntimeInformation.OSArchitecture == Architecture.Arm64 ? "arm64" : "x64";
            return $"{osPrefix}-{architecture}";
        }
    }
}
