/*
 * Builds the analytics event sent when a deployment starts. It records the run mode, the
 * deployment id and an instant-deploy flag. There is one factory per run mode, and only the local
 * factory supplies the flag.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Runners;

namespace Zenranix.Modeler.Deployment.Events;

public class DeploymentStartAnalyticsEvent : IAnalyticsEvent
{
    public string EventType
    {
        get => "DEPLOYMENT_START";
    }

    private readonly string deploymentId;
    private readonly string projectRunMode;
    /// <summary>
    /// Holds "True" or "False" for local runs and an empty string for the other modes.
    /// </summary>
    private readonly string updateRunningProject;

    private DeploymentStartAnalyticsEvent(ProjectRunMode projectRunMode, DeploymentIdentifier deploymentId, bool? updateRunningProject)
    {
        this.deploymentId = deploymentId.ID;
        this.projectRunMode = Enum.GetName(typeof(ProjectRunMode), projectRunMode)!;
        // A null flag becomes an empty string rather than a missing key, so "instant_deploy" is
        // always present in ToDictionary.
        this.updateRunningProject = updateRunningProject.HasValue ? updateRunningProject.Value.ToString() : string.Empty;
    }

    public Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>
        {
            { "mode", projectRunMode },
            { "deployment_id", deploymentId },
            { "instant_deploy", updateRunningProject}
        };
    }

    /// <summary>
    /// The bool is lifted to bool? here, so a local start always carries "True" or "False".
    /// </summary>
    public static DeploymentStartAnalyticsEvent ForLocal(DeploymentIdentifier deploymentId, bool updateRunningProject)
    {
        return new DeploymentStartAnalyticsEvent(ProjectRunMode.Local, deploymentId, updateRunningProject);
    }

    /// <summary>
    /// The sandbox start passes null, so its "instant_deploy" value is empty.
    /// </summary>
    public static DeploymentStartAnalyticsEvent ForSandbox(DeploymentIdentifier deploymentId)
    {
        return new DeploymentStartAnalyticsEvent(ProjectRunMode.Sandbox, deploymentId, null);
    }

    /// <summary>
    /// Same as the sandbox start: no instant-deploy value is recorded.
    /// </summary>
    public static DeploymentStartAnalyticsEvent ForCloudFoundry(DeploymentIdentifier deploymentId)
    {
        return new DeploymentStartAnalyticsEvent(ProjectRunMode.CloudFoundry, deploymentId, null);
    }
}
