using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.Profiling
{
    /// <summary>
    /// Measures how long a block takes (using (PerformanceLogger.Measure(id, description)) { ... })
    /// and writes the time to the log while logging is enabled. Ids are those of
    /// PerformanceLogDefinitions.
    /// </summary>
    public static partial class PerformanceLogger
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public static bool Enabled { get; private set; }

        public static void ToggleLogging() => Enabled = !Enabled;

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
                logger.Info($"Performance [{id}] {description}: {stopwatch.ElapsedMilliseconds} ms (thread {threadId}, depth {depth})");
            }
        }
    }
}
