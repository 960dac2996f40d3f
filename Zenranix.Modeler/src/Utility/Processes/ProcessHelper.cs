using System;

namespace Zenranix.Modeler.Utility.Processes
{
    public static class ProcessHelper
    {
        /// <summary>
        /// True when the program runs on the Mono runtime (not on the .NET Framework).
        /// </summary>
        public static bool IsRunningOnMono { get; } = Type.GetType("Mono.Runtime") != null;
    }
}
