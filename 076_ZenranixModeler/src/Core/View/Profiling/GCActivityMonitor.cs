/*
 * Background service that logs garbage collector statistics at debug level, one report per
 * interval. Start creates a cancellation source and runs a fire-and-forget loop on the thread
 * pool. Each pass samples GC memory info and total pause time, waits one interval (one minute by
 * default), samples again and formats a report comparing the two samples. Stop cancels and
 * disposes the source, which makes the pending delay throw and ends the loop. IsRunning depends
 * only on whether the source exists, so Start and Stop must alternate or they throw.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Threading;

namespace Zenranix.Modeler.Core.View.Profiling
{
    [Service]
    class GCActivityMonitor : IGCActivityMonitor
    {
        private readonly ILogger logger;
        /// <summary>
        /// Length of each sample window. It is read again on every pass, and the Start overload
        /// keeps its value for later starts too.
        /// </summary>
        private TimeSpan gcCheckInterval;
        private CancellationTokenSource cancellationTokenSource;

        public bool IsRunning => cancellationTokenSource != null;

        public GCActivityMonitor(ILogManager logManager)
        {
            logger = logManager.GetCurrentClassLogger();
            gcCheckInterval = TimeSpan.FromMinutes(1);
        }

        public void Start()
        {
            if (IsRunning)
            {
                throw new InvalidOperationException("The GC activity monitor cannot be started because it is already running.");
            }

            cancellationTokenSource = new CancellationTokenSource();
            CancellationToken cancellationToken = cancellationTokenSource.Token;

            // The token is copied before the task starts, so Stop clearing the field does not
            // affect the running loop. Launching with CancellationToken.None means the launch
            // itself cannot be cancelled.
            _ = Task.Run(() => TaskUtil.FireAndForget(MonitorGCAsync(cancellationToken)), CancellationToken.None);
        }

        public void Start(TimeSpan checkInterval)
        {
            // The interval is stored before Start runs. If the monitor is already running, Start
            // throws, but the new interval stays set and applies to the running loop's next delay.
            gcCheckInterval = checkInterval;
            Start();
        }

        public void Stop()
        {
            if (!IsRunning)
            {
                throw new InvalidOperationException("The GC activity monitor cannot be stopped because it is not running.");
            }

            // Cancelling makes the awaited Task.Delay throw TaskCanceledException, which ends the
            // loop. The loop holds its own copy of the token, so the source can be disposed and
            // cleared straight away.
            cancellationTokenSource.Cancel();
            cancellationTokenSource.Dispose();
            cancellationTokenSource = null;
        }

        private async Task MonitorGCAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Each pass waits one full interval inside CheckGCActivityAsync, so at most one
                // report is logged per interval.
                while (!cancellationToken.IsCancellationRequested)
                {
                    string report = await CheckGCActivityAsync(cancellationToken);
                    if (!string.IsNullOrEmpty(report))
                    {
                        LoggerUtil.Debug(logger, report);
                    }
                }
            }
            catch (TaskCanceledException)
            {
                // Cancellation normally arrives here from the pending delay. Other exceptions
                // propagate out of this method.
                LoggerUtil.Debug(logger, "GC activity monitor task was cancelled.");
            }
        }

        private async Task<string> CheckGCActivityAsync(CancellationToken cancellationToken)
        {
            // Covers cancellation that happens between passes; the empty string is skipped by the
            // caller and not logged.
            if (cancellationToken.IsCancellationRequested)
            {
                return string.Empty;
            }

            // Wall time and cumulative pause time are sampled on both sides of the delay so the
            // report can compute differences within the interval.
            DateTime timeBefore = DateTime.Now;
            GCMemoryInfo infoBefore = GC.GetGCMemoryInfo();
            TimeSpan pauseDurationBefore = GC.GetTotalPauseDuration();
            await Task.Delay(gcCheckInterval, cancellationToken);

            DateTime timeAfter = DateTime.Now;
            GCMemoryInfo infoAfter = GC.GetGCMemoryInfo();
            TimeSpan pauseDurationAfter = GC.GetTotalPauseDuration();
            return GenerateGCInfoReport(infoBefore, infoAfter, timeBefore, timeAfter, pauseDurationBefore, pauseDurationAfter);
        }

        private static string GenerateGCInfoReport(GCMemoryInfo infoBefore, GCMemoryInfo infoAfter, DateTime timeBefore, DateTime timeAfter, TimeSpan pauseDurationBefore, TimeSpan pauseDurationAfter)
        {
            StringBuilder reportBuilder = new StringBuilder();

            reportBuilder.AppendLine($"{"Garbage Collector activity:"}");
            reportBuilder.AppendLine();
            reportBuilder.AppendLine("[gcinfo]");
            // Each label is left-aligned and padded to 20 characters, followed by a tab, so the
            // values line up in a second column.
            reportBuilder.AppendLine($"{"Interval:",-20}\t {timeAfter - timeBefore,-20}");
            // The runtime's cumulative pause percentage, next to the value computed for this
            // interval alone on the following line.
            reportBuilder.AppendLine($"{"% GC so far:",-20}\t {$"{infoAfter.PauseTimePercentage}%",-20}");
            // Pause time gained during the interval divided by the interval's length: for example,
            // 1.5 s of pauses in 60 s gives 2.5%.
            reportBuilder.AppendLine($"{"% GC within interval:",-20}\t {ToPercent(pauseDurationAfter - pauseDurationBefore, timeAfter - timeBefore),-20}");
            // Index counts collections, so the difference between the two samples is the number of
            // GCs run during the interval.
            reportBuilder.AppendLine($"{"GC count:",-20}\t {infoAfter.Index - infoBefore.Index,-20}");
            reportBuilder.AppendLine($"{"% Fragmentation:",-20}\t {ToPercent(infoAfter.FragmentedBytes, infoAfter.HeapSizeBytes),-20}");
            reportBuilder.AppendLine($"{"Total Available Memory:",-20}\t {ToMegaBytes(infoAfter.TotalAvailableMemoryBytes),-20}");
            reportBuilder.AppendLine($"{"Total Committed Memory:",-20}\t {ToMegaBytes(infoAfter.TotalCommittedBytes),-20}");
            reportBuilder.AppendLine($"{"Promoted Memory:",-20}\t {ToMegaBytes(infoAfter.PromotedBytes),-20}");
            reportBuilder.AppendLine($"{"Heap Size:",-20}\t {ToMegaBytes(infoAfter.HeapSizeBytes),-20}");
            AppendGenerationInfo(reportBuilder, infoAfter, generationIndex: 0);
            AppendGenerationInfo(reportBuilder, infoAfter, generationIndex: 1);
            AppendGenerationInfo(reportBuilder, infoAfter, generationIndex: 2);
            // Generations 0 to 2 get default names from AppendGenerationInfo; index 3 is given an
            // explicit label.
            AppendGenerationInfo(reportBuilder, infoAfter, generationIndex: 3, generationName: "LOH"); // Large Object Heap.
            reportBuilder.AppendLine("[/gcinfo]");
            reportBuilder.AppendLine("------------------------------------------");

            return reportBuilder.ToString();
        }

        private static void AppendGenerationInfo(StringBuilder reportBuilder, GCMemoryInfo info, int generationIndex, string generationName = null)
        {
            // Without an explicit name, the label becomes "Gen 0", "Gen 1" and so on.
            generationName ??= $"Gen {generationIndex}";
            GCGenerationInfo generationInfo = info.GenerationInfo[generationIndex];
            string fragmentationPercentage = ToPercent(generationInfo.FragmentationAfterBytes, generationInfo.SizeAfterBytes);
            reportBuilder.AppendLine($"{generationName + " Fragmentation:",-20}\t {fragmentationPercentage,-20}");
            reportBuilder.AppendLine($"{generationName + " Size:",-20}\t {ToBytes(generationInfo.SizeAfterBytes),-20}");
        }

        private static string ToBytes(long bytes) => $"{bytes}B";

        /// <summary>
        /// Divides by 1024 × 1024 and rounds to three decimals: for example, 3145728 bytes gives
        /// "3MB".
        /// </summary>
        private static string ToMegaBytes(long bytes) => $"{Math.Round(bytes / 1048576.0, 3)}MB";

        private static string ToPercent(long fragmented, long total)
        {
            // A total of zero or less gives 0% instead of dividing by zero; for example, 250 of
            // 1000 gives 25%.
            double fragmentationPercentage = total > 0 ? Math.Round((double)fragmented / total * 100, 3) : 0;
            return $"{fragmentationPercentage}%";
        }

        private static string ToPercent(TimeSpan pause, TimeSpan total)
        {
            // Dividing one TimeSpan by another yields a double ratio; 0.025 becomes 2.5%.
            double fragmentationPercentage = Math.Round((pause / total) * 100, 3);
            return $"{fragmentationPercentage}%";
        }
    }
}
