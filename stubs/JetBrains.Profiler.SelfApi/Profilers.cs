// Stand-in for JetBrains.Profiler.SelfApi (the dotTrace and dotMemory self-profiling API, not served): the profilers
// are outside programs that are not on this machine, so Init finds nothing to prepare and every call that needs an
// attached profiler reports that none is attached.
using System;

namespace JetBrains.Profiler.SelfApi
{
    public static class DotTrace
    {
        public sealed class Config
        {
            public string SnapshotDirectory { get; private set; }

            public Config SaveToDir(string directory)
            {
                SnapshotDirectory = directory;
                return this;
            }
        }

        public static void Init() { }

        public static void Attach(Config config) => throw Profiler.NotAttached("dotTrace");

        public static void StartCollectingData() => throw Profiler.NotAttached("dotTrace");

        public static void SaveData() => throw Profiler.NotAttached("dotTrace");

        public static void Detach() => throw Profiler.NotAttached("dotTrace");
    }

    public static class DotMemory
    {
        public sealed class Config
        {
            public string SnapshotDirectory { get; private set; }

            public Config SaveToDir(string directory)
            {
                SnapshotDirectory = directory;
                return this;
            }
        }

        public static void Init() { }

        public static void Attach(Config config) => throw Profiler.NotAttached("dotMemory");

        public static void GetSnapshot() => throw Profiler.NotAttached("dotMemory");

        public static void Detach() => throw Profiler.NotAttached("dotMemory");
    }

    internal static class Profiler
    {
        internal static InvalidOperationException NotAttached(string profiler) =>
            new InvalidOperationException($"No {profiler} profiler is attached: the profiler is not installed on this machine.");
    }
}
