/*
 * Holds the fields shared by web deployment worker analytics events and turns them into string
 * pairs. Subclasses pass their values through the constructor, name the event, and extend
 * ToDictionary. The base builds a new dictionary on every call, so subclasses may add keys to it
 * directly.
 */
using System.Runtime.InteropServices;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.WebUI.Projects;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Analytics.Web
{
    public abstract class WebDeploymentWorkerAnalyticsEventBase : IAnalyticsEvent
    {
        public string DeploymentId { get; }

        public UseOptimizedClient WebClientMode { get; }

        public bool UpdateRunningProject { get; }

        public long Duration { get; }

        public OperationResult OperationResult { get; }

        public string ErrorMessage { get; }

        public abstract string EventType { get; }

        protected WebDeploymentWorkerAnalyticsEventBase(
            string deploymentId,
            UseOptimizedClient webClientMode,
            long duration,
            bool updateRunningProject,
            OperationResult operationResult,
            string errorMessage)
        {
            DeploymentId = deploymentId;
            WebClientMode = webClientMode;
            Duration = duration;
            UpdateRunningProject = updateRunningProject;
            OperationResult = operationResult;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Modes and results are sent as enum member names, so OperationResult.Failure becomes
        /// "Failure". The platform describes the machine running this code, not the deployment
        /// target: macOS is checked first, then Windows, and any other OS gets the fallback label
        /// exactly as spelled.
        /// </summary>
        public virtual Dictionary<string, string> ToDictionary() => new()
        {
            { "deployment_id", DeploymentId },
            { "duration", Duration.ToString() },
            { "use_optimized_client", Enum.GetName(typeof(UseOptimizedClient), WebClientMode) },
            { "update_running_project", UpdateRunningProject.ToString()},
            { "result", Enum.GetName(typeof(OperationResult), OperationResult) },
            { "error_message", ErrorMessage },
            { "platform", RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? "macos" : RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "windows" : "unkown"}
        };
    }
}
