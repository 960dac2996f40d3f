/*
 * Analytics event payloads, each implementing IAnalyticsEvent with a fixed EventType code and a
 * ToDictionary that flattens its data into string pairs. Values become text at different points:
 * the deployment events convert in their constructors and store enum names and id strings, while
 * the others keep typed values and convert in ToDictionary. Booleans render through bool.ToString
 * as "True" or "False", enums by member name, and Guids in their default hyphenated form. The
 * session-end and project-closed events carry no fields, so only their type is reported.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Runners;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Analytics.Events
{
    public class AssistSettingsChangedAnalyticsEvent : IAnalyticsEvent
    {
        public AssistSettingsChangedAnalyticsEvent(bool? enabled, bool? showSystemVariables)
        {
            Enabled = enabled;
            ShowSystemVariables = showSystemVariables;
        }

        public bool? Enabled { get; }

        public bool? ShowSystemVariables { get; }

        public string EventType => "ASSIST_SETTINGS_CHANGED";

        /// <summary>
        /// Only settings that were supplied appear: with enabled = true and showSystemVariables =
        /// null the result is {"enabled": "True"}, and with both null it is empty.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            var dict = new Dictionary<string, string>();
            if (Enabled != null)
            {
                dict.Add("enabled", Enabled.Value.ToString());
            }
            if (ShowSystemVariables != null)
            {
                dict.Add("showSystemVariables", ShowSystemVariables.Value.ToString());
            }

            return dict;
        }
    }
    
    /// <summary>
    /// Snapshot of consistency errors: a total, a count per error type, and a sequence id that is
    /// sent as an empty string when it is Guid.Empty.
    /// </summary>
    public class ConsistencyErrorStatusAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType => "CONSISTENCY_ERROR_STATUS";
        public IReadOnlyDictionary<string, int> ErrorStatus { get; }
        public int TotalErrors { get; }
        public Guid SequenceId { get; }
        /// <summary>
        /// Shared placeholder reporting zero errors and no sequence id; ToDictionary turns its
        /// Guid.Empty into an empty event_sequence_id.
        /// </summary>
        public static readonly ConsistencyErrorStatusAnalyticsEvent Empty = new ConsistencyErrorStatusAnalyticsEvent(0, Guid.Empty, new Dictionary<string, int>());

        /// <summary>
        /// Convenience overload with an empty per-type breakdown, which serializes as "{}".
        /// </summary>
        public ConsistencyErrorStatusAnalyticsEvent(int totalErrors, Guid sequenceId) : this(totalErrors, sequenceId, new Dictionary<string, int>()){}
        
        public ConsistencyErrorStatusAnalyticsEvent(int totalErrors, Guid sequenceId, IReadOnlyDictionary<string, int> errorStatus)
        {
            TotalErrors = totalErrors;
            ErrorStatus = errorStatus;
            SequenceId = sequenceId;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // Json.NET writes the per-type counts as one JSON object string, e.g. {X: 2, Y: 1}
            // becomes {"X":2,"Y":1} under error_types; TotalErrors is reported separately and is
            // not compared with the sum of this breakdown.
            var errorsString = JsonConvert.SerializeObject(ErrorStatus);
            return new Dictionary<string, string>
            {
                ["event_sequence_id"] = SequenceId != Guid.Empty ? SequenceId.ToString() : string.Empty,
                ["number_of_errors"] = TotalErrors.ToString(),
                ["error_types"] = errorsString
            };
        }

    }

    public class DeploymentCompletedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly string deploymentId;
        private readonly string message;
        private readonly string projectRunMode;
        private readonly string deploymentResult;

        public string EventType => "DEPLOYMENT_COMPLETED";

        /// <summary>
        /// Private so that instances come only from ForSuccess and ForFailure; both enums are
        /// stored as member names, and Enum.GetName yields null for a value that is not a defined
        /// member.
        /// </summary>
        private DeploymentCompletedAnalyticsEvent(ProjectRunMode projectRunMode, OperationResult operationResult, string deploymentId, string message)
        {
            this.deploymentId = deploymentId;
            this.message = message;
            this.projectRunMode = Enum.GetName(typeof(ProjectRunMode), projectRunMode);
            this.deploymentResult = Enum.GetName(typeof(OperationResult), operationResult);
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>()
            {
                ["mode"] = this.projectRunMode,
                ["result"] = this.deploymentResult,
                ["deployment_id"] = deploymentId,
                ["reason"] = message
            };
        }

        /// <summary>
        /// A success always reports an empty reason, while ForFailure carries the caller's message;
        /// both take the string ID out of the deployment identifier here.
        /// </summary>
        public static DeploymentCompletedAnalyticsEvent ForSuccess(ProjectRunMode projectRunMode, Deployment.DeploymentIdentifier deploymentId) => 
            new DeploymentCompletedAnalyticsEvent(projectRunMode, OperationResult.Success, deploymentId.ID, string.Empty);
        public static DeploymentCompletedAnalyticsEvent ForFailure(ProjectRunMode projectRunMode, string message, Deployment.DeploymentIdentifier deploymentId) => 
            new DeploymentCompletedAnalyticsEvent(projectRunMode, OperationResult.Fail, deploymentId.ID, message);
    }
    
    /// <summary>
    /// Built only through ForLocal, ForSandbox and ForCloudFoundry, each of which fixes the run
    /// mode.
    /// </summary>
    public class DeploymentStartAnalyticsEvent : IAnalyticsEvent
    {
        private readonly string deploymentId;
        private readonly string projectRunMode;
        private readonly string updateRunningProject;

        public string EventType => "DEPLOYMENT_START";

        /// <summary>
        /// updateRunningProject is nullable so that only local deployments report instant_deploy as
        /// "True" or "False"; sandbox and Cloud Foundry pass null, which is stored as an empty
        /// string.
        /// </summary>
        private DeploymentStartAnalyticsEvent(ProjectRunMode projectRunMode, Deployment.DeploymentIdentifier deploymentId, bool? updateRunningProject)
        {
            this.deploymentId = deploymentId.ID;
            this.projectRunMode = Enum.GetName(typeof(ProjectRunMode), projectRunMode);
            this.updateRunningProject = updateRunningProject.HasValue ? updateRunningProject.Value.ToString() : string.Empty;
        }

        public static DeploymentStartAnalyticsEvent ForLocal(Deployment.DeploymentIdentifier deploymentId, bool updateRunningProject) => 
            new DeploymentStartAnalyticsEvent(ProjectRunMode.Local, deploymentId, updateRunningProject);
        public static DeploymentStartAnalyticsEvent ForSandbox(Deployment.DeploymentIdentifier deploymentId) => 
            new DeploymentStartAnalyticsEvent(ProjectRunMode.Sandbox, deploymentId, null);
        public static DeploymentStartAnalyticsEvent ForCloudFoundry(Deployment.DeploymentIdentifier deploymentId) => 
            new DeploymentStartAnalyticsEvent(ProjectRunMode.CloudFoundry, deploymentId, null);

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>()
            {
                ["mode"] = projectRunMode,
                ["deployment_id"] = deploymentId,
                ["instant_deploy"] = updateRunningProject
            };
        }
    }

    public class ExperimentalFeatureChangedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly ExperimentalFeature feature;
        private readonly bool enabled;

        public string EventType => "EXPERIMENTAL_FEATURE_CHANGED";

        public ExperimentalFeatureChangedAnalyticsEvent(ExperimentalFeature feature, bool enabled)
        {
            this.feature = feature;
            this.enabled = enabled;
        }

        /// <summary>
        /// feature is written with Enum.ToString, giving its member name; enabled becomes "True" or
        /// "False".
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                {"feature", this.feature.ToString()},
                {"enabled", this.enabled.ToString()}
            };
        }
    }

    public class OopsCrashAnalyticsEvent : IAnalyticsEvent
    {
        private readonly Guid crashId;

        public string EventType => "OOPS_CRASH";

        public OopsCrashAnalyticsEvent(Guid crashId)
        {
            this.crashId = crashId;
        }

        /// <summary>
        /// Sends the crash id in Guid's default 36-character hyphenated form.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["crash_id"] = crashId.ToString()
            };
        }
    }

    public class ProjectClosedAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType { get; } = "PROJECT_CLOSED";
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }
    }

    public class ProjectOpenedAnalyticsEvent : IAnalyticsEvent
    {
        public VersionControlType VersionControlType { get; }
        public string EventType { get; } = "PROJECT_OPENED";

        public ProjectOpenedAnalyticsEvent(VersionControlType versionControlType)
        {
            this.VersionControlType = versionControlType;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // Converted to the enum member's name on each call; a value that is not a defined
            // member gives null.
            var versionControlType = Enum.GetName(typeof(VersionControlType), this.VersionControlType);
            return new Dictionary<string, string>
            {
                ["version_control_type"] = versionControlType
            };
        }
    }

    public class SessionEndAnalyticsEvent : IAnalyticsEvent
    {
        public string EventType { get; } = "SESSION_END";
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }
    }
}
