using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace Zenranix.Modeler.Utility.Profiling
{
    /// <summary>
    /// Sequences measured across operations: StartMeasureSequence starts a timer for each id (e.g. the
    /// AppLifeCycleTimerCustomDimension ids when an app is run), StopMeasureSequence stops the given ids and
    /// returns what each measured, for the analytics events that report the sub-tasks.
    /// </summary>
    public static partial class PerformanceLogger
    {
        private static readonly ConcurrentDictionary<int, (Stopwatch stopwatch, long timestamp)> sequences =
            new ConcurrentDictionary<int, (Stopwatch stopwatch, long timestamp)>();

        public static void StartMeasureSequence(params int[] ids)
        {
            var timestamp = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            foreach (var id in ids)
                sequences[id] = (Stopwatch.StartNew(), timestamp);
        }

        /// <summary>
        /// Stops the ids that were started; ids never started are left out of the result.
        /// </summary>
        public static IEnumerable<(long duration, string name, long? timestamp)> StopMeasureSequence(params int[] ids)
        {
            var measured = new List<(long duration, string name, long? timestamp)>();
            foreach (var id in ids)
            {
                if (!sequences.TryRemove(id, out var sequence))
                    continue;
                sequence.stopwatch.Stop();
                measured.Add((sequence.stopwatch.ElapsedMilliseconds, id.ToString(CultureInfo.InvariantCulture), sequence.timestamp));
            }
            return measured;
        }
    }
}
