/*
 * Records the end of a web client bundling run, adding the bundle size and, on Windows, peak
 * memory figures to the shared web deployment fields. Instances come only from ForSuccess or
 * ForFailure. ToDictionary takes the dictionary the base class builds and adds its keys to it
 * directly.
 */
using System.Runtime.InteropServices;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Deployment.Web;
using Zenranix.Modeler.WebUI.Projects;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Analytics.Web
{
    public class BundlingDoneAnalyticsEvent : WebDeploymentWorkerAnalyticsEventBase
    {
        public long BundleSize { get; }

        public ModernWebBundlerMemoryUsage PeakMemoryUsage { get; }

        /// <summary>
        /// These message texts are public for callers to pass as a failure's errorMessage; this
        /// class does not read them itself.
        /// </summary>
        public const string BUNDLER_STOPPED_UNEXPECTEDLY = "Bundler has stopped unexpectedly";
        public const string BUNDLING_FAILED = "Bundling failed due to an error";

        private BundlingDoneAnalyticsEvent(
            string deploymentId,
            UseOptimizedClient webClientMode,
            long duration,
            bool updateRunningProject,
            OperationResult operationResult,
            long bundleSize,
            string errorMessage, 
            ModernWebBundlerMemoryUsage peakMemoryUsage)
            : base(deploymentId, webClientMode, duration, updateRunningProject, operationResult, errorMessage)
        {
            BundleSize = bundleSize;
            PeakMemoryUsage = peakMemoryUsage;
        }

        public override string EventType => "WEB_CLIENT_BUNDLING_DONE";

        public static BundlingDoneAnalyticsEvent ForSuccess(
            string deploymentId,
            UseOptimizedClient webClientMode,
            long duration,
            bool updateRunningProject,
            long bundleSize, 
            ModernWebBundlerMemoryUsage peakMemoryUsage,
            OperationResult operationResult = OperationResult.Success)
        {
            // The result defaults to Success but can be overridden; the error message is always
            // empty here.
            return new BundlingDoneAnalyticsEvent(deploymentId, webClientMode, duration, updateRunningProject, operationResult, bundleSize, string.Empty, peakMemoryUsage);
        }

        public static BundlingDoneAnalyticsEvent ForFailure(
            string deploymentId,
            UseOptimizedClient webClientMode,
            long duration,
            bool updateRunningProject,
            OperationResult operationResult,
            long bundleSize,
            string errorMessage,
            ModernWebBundlerMemoryUsage peakMemoryUsage)
        {
            // A failure still carries a bundle size and memory usage, so both appear in the output
            // as well.
            return new BundlingDoneAnalyticsEvent(deploymentId, webClientMode, duration, updateRunningProject, operationResult, bundleSize, errorMessage, peakMemoryUsage);
        }

        public override Dictionary<string, string> ToDictionary()
        {
            // The base builds a new dictionary on every call, so adding keys here leaves no shared
            // state changed.
            var result = base.ToDictionary();
            result.Add("bundle_size", BundleSize.ToString());

            // Memory keys are added only on Windows and only when usage was supplied; on any other
            // OS, or with null, the output holds just the base keys plus bundle_size.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && PeakMemoryUsage != null)
            {
                result.Add("peak_virtual_memory_size_64", PeakMemoryUsage.PeakVirtualMemorySize64.ToString());
                result.Add("peak_paged_memory_size_64", PeakMemoryUsage.PeakPagedMemorySize64.ToString());
                result.Add("peak_working_set_64", PeakMemoryUsage.PeakWorkingSet64.ToString());
            }
           
            return result;
        }
    }
}
