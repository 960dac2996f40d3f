using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.Profiling
{
    /// <summary>
    /// Measures how long a block takes (using (PerformanceLogger.Measure(id, description)) { ... })
    /// and writes the time to the log while logging is enabled. Ids are those of
    /// PerformanceLogDefinitions. The lines are those the performance results dialogs read
    /// (076's PerformanceLogFileManager, log version 1): "[PERF:1] [S] name" starts a session,
    /// "[PERF:1] [M] [thread] [depth] [indentation] [description] [milliseconds]" is a measurement.
    /// </summary>
    public static partial class PerformanceLogger
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public static bool Enabled { get; private set; }

        public static void ToggleLogging() => Enabled = !Enabled;

        /// <summary>Starts a new session of measurements in the log under the given name.</summary>
        public static void Log(ILogger log, string sessionName) => log.Info($"[PERF:1] [S] {sessionName}");

        public static IDisposable Measure(int id, string description = null, int threadId = -1, int depth = -1)
        {
            if (!Enabled)
            {
                return Measurement.None;
            }

            return new Measurement(id, description, threadId, depth);
        }

        /// <summary>Measures a block without an id, described by the calling member's name.</summary>
        public static IDisposable Measure([CallerMemberName] string description = null) => Measure(0, description);

        private sealed class Measurement : IDisposable
        {
            public static readonly Measurement None = new Measurement();

            private readonly int id;
            private readonly string description;
            private readonly int threadId;
            private readonly int depth;
            private readonly Stopwatch stopwatch;

            private Measurement() { }

            public Measurement(int id, string description, int threadId, int depth)
            {
                this.id = id;
                this.description = description;
                this.threadId = threadId;
                this.depth = depth;
                stopwatch = Stopwatch.StartNew();
            }

            public void Dispose()
            {
                if (stopwatch == null || !stopwatch.IsRunning)
                {
                    return;
                }

                stopwatch.Stop();
                var level = Math.Max(depth, 0);
                var thread = threadId < 0 ? Environment.CurrentManagedThreadId : threadId;
                logger.Info($"[PERF:1] [M] [{thread}] [{level}] [{new string('.', level)}] [{description ?? id.ToString()}] [{stopwatch.ElapsedMilliseconds}]");
            }
        }
    }
}
