/*
 * Builds the analytics event sent when a deployment finishes. The event records the run mode, the
 * success or failure result, the deployment id, a reason and the timings of the class-loader and
 * structure sub-tasks. ForSuccess and ForFailure are the only ways to create it, and both collect
 * the sub-task timings from PerformanceLogger when they are called. ToDictionary then flattens
 * everything into string pairs, with the sub-tasks as a JSON array string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.Deployment.Events;

public class DeploymentCompletedAnalyticsEvent : IAnalyticsEvent
{
    public string EventType
    {
        get => "DEPLOYMENT_COMPLETED";
    }

    /// <summary>
    /// Copied straight from DeploymentIdentifier.ID by both factories.
    /// </summary>
    private readonly string deploymentId;
    /// <summary>
    /// Holds the failure reason, or an empty string for a success.
    /// </summary>
    private readonly string message;
    private readonly string projectRunMode;
    private readonly string deploymentResult;
    private readonly IEnumerable<DeploymentCompletedAnalyticsEventSubTask> subTasks;

    /// <summary>
    /// CamelCase turns the record's Duration into "duration", and WhenWritingNull leaves out
    /// "timestamp" for entries whose Timestamp is null.
    /// </summary>
    private readonly JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    private DeploymentCompletedAnalyticsEvent(ProjectRunMode projectRunMode, OperationResult operationResult, string deploymentId, string message, IEnumerable<DeploymentCompletedAnalyticsEventSubTask> subTasks)
    {
        this.deploymentId = deploymentId;
        this.message = message;
        // Stores the enum member's name rather than its number, so ProjectRunMode.Local is sent as
        // "Local".
        this.projectRunMode = Enum.GetName(typeof(ProjectRunMode), projectRunMode)!;
        this.deploymentResult = Enum.GetName(typeof(OperationResult), operationResult)!;
        this.subTasks = subTasks;
    }

    public Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>
        {
            { "mode", projectRunMode },
            { "result", deploymentResult },
            { "deployment_id", deploymentId },
            { "reason", message },
            { "sub_tasks", JsonSerializer.Serialize(subTasks, jsonSerializerOptions) }
        };
    }

    public static DeploymentCompletedAnalyticsEvent ForSuccess(ProjectRunMode projectRunMode,
        DeploymentIdentifier deploymentId)
    {
        return new DeploymentCompletedAnalyticsEvent(projectRunMode, OperationResult.Success, deploymentId.ID,
            string.Empty, ConvertToAnalyticsEventSubTaskRecords());
    }

    public static DeploymentCompletedAnalyticsEvent ForFailure(ProjectRunMode projectRunMode, string message,
        DeploymentIdentifier deploymentId)
    {
        return new DeploymentCompletedAnalyticsEvent(projectRunMode, OperationResult.Failure, deploymentId.ID, message,
            ConvertToAnalyticsEventSubTaskRecords());
    }

    private static IEnumerable<DeploymentCompletedAnalyticsEventSubTask> ConvertToAnalyticsEventSubTaskRecords()
    {
        // Asks PerformanceLogger to stop the measure sequence for three indices,
        // GENERATE_CLASS_LOADERS, LOAD_CLASS_LOADERS and INITIALIZE_STRUCTURE, and maps each
        // measurement it returns to a sub-task record.
        return PerformanceLogger.StopMeasureSequence((int)PerformanceLogIndex.GENERATE_CLASS_LOADERS,
            (int)PerformanceLogIndex.LOAD_CLASS_LOADERS,
            (int)PerformanceLogIndex.INITIALIZE_STRUCTURE).Select(m => new DeploymentCompletedAnalyticsEventSubTask(m.duration, m.name, m.timestamp));
    }
    
    /// <summary>
    /// Timestamp is optional, so records built without one are serialized without a timestamp
    /// field.
    /// </summary>
    public record DeploymentCompletedAnalyticsEventSubTask(
         long Duration,
         [UsedImplicitly] string Name,
        long? Timestamp = null);
}
