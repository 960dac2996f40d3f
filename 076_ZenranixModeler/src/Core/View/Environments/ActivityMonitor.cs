/*
 * Builds a plain-text report of the application version, operating system, runtime, processor
 * count and the current process's CPU share, memory figures and thread count, then shows it in a
 * support information form together with the support information writer. The report is built on
 * the calling thread before the form is created. The caller therefore waits through the CPU
 * sample, and the form shows fixed figures that never refresh.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Environments
{
    /// <summary>
    /// Help > Support Tools > Collect Support Information: the IDE's version and platform with the
    /// process's current CPU and memory usage, shown in the support information form (copy, or save
    /// with the logs).
    /// </summary>
    [Service]
    internal class ActivityMonitor : IActivityMonitor
    {
        /// <summary>
        /// Length of the CPU sampling window; the calling thread is blocked for this long every
        /// time the report is built.
        /// </summary>
        private static readonly TimeSpan CpuSampleTime = TimeSpan.FromMilliseconds(500);

        private readonly IDialogManager dialogManager;
        private readonly ISupportInformationWriter supportInformationWriter;

        public ActivityMonitor(IDialogManager dialogManager, ISupportInformationWriter supportInformationWriter)
        {
            this.dialogManager = dialogManager;
            this.supportInformationWriter = supportInformationWriter;
        }

        public void CollectSupportInformationCpuAndMemoryUsage()
        {
            // GetSupportInformation runs to completion, including its sleep, before the form is
            // constructed, so the dialog opens only after the sample.
            dialogManager.ShowEtoDialog(new SupportInformationForm(GetSupportInformation(), supportInformationWriter));
        }

        private static string GetSupportInformation()
        {
            // The process object is disposed when the method returns, after every figure in the
            // report has been read from it.
            using var process = Process.GetCurrentProcess();
            // The share of all processors the process used over a short sample.
            var cpuBefore = process.TotalProcessorTime;
            // The elapsed time is measured rather than taken from CpuSampleTime, because Sleep can
            // last longer than asked and would otherwise inflate the percentage.
            var clock = Stopwatch.StartNew();
            Thread.Sleep(CpuSampleTime);
            // Refresh drops any cached process information before the second reading, so the CPU
            // time and the memory and thread figures below come from after the sample.
            process.Refresh();
            // CPU time used divided by wall time, spread over all processors: 800 ms of CPU over
            // 500 ms elapsed on 4 processors gives 800 / 500 / 4 * 100 = 40%.
            var cpuPercentage = (process.TotalProcessorTime - cpuBefore).TotalMilliseconds / clock.Elapsed.TotalMilliseconds / Environment.ProcessorCount * 100;

            return new StringBuilder()
                .AppendLine($"Version: {Main.ModelerVersion.GetVersionText()}")
                .AppendLine($"Operating system: {Environment.OSVersion} ({(Environment.Is64BitOperatingSystem ? "64" : "32")}-bit)")
                .AppendLine($"Runtime: {Environment.Version}")
                .AppendLine($"Processors: {Environment.ProcessorCount}")
                .AppendLine($"CPU usage: {cpuPercentage:0.0}%")
                .AppendLine($"Working set: {ToMegaBytes(process.WorkingSet64)} MB")
                .AppendLine($"Private memory: {ToMegaBytes(process.PrivateMemorySize64)} MB")
                .AppendLine($"Managed memory: {ToMegaBytes(GC.GetTotalMemory(false))} MB")
                .AppendLine($"Threads: {process.Threads.Count}")
                .ToString();
        }

        /// <summary>
        /// Integer division truncates: 1,572,864 bytes (1.5 MB) gives 1, and anything under
        /// 1,048,576 bytes gives 0.
        /// </summary>
        private static long ToMegaBytes(long bytes) => bytes / (1024 * 1024);
    }
}
