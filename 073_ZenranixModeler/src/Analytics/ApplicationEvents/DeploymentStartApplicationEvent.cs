/*
 * Analytics event for the start of a deployment, built through one factory per run mode. Only the
 * local factory supplies an instant-deploy flag; the other two send it as an empty string.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Runners;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class DeploymentStartApplicationEvent : IApplicationEvent
  {
    private readonly string deploymentId;
    private readonly string projectRunMode;
    private readonly string updateRunningProject;

    public string ApplicationEventType => "DEPLOYMENT_START";

    /// <summary>
    /// The deploymentId argument is dereferenced here, so a null identifier throws from every
    /// factory.
    /// </summary>
    private DeploymentStartApplicationEvent(
      ProjectRunMode projectRunMode, DeploymentIdentifier deploymentId, bool? updateRunningProject)
    {
      this.deploymentId = deploymentId.ID;
      this.projectRunMode = Enum.GetName(typeof(ProjectRunMode), projectRunMode);
      // A null flag becomes an empty string. So instant_deploy is "True" or "False" for local runs
      // and "" for sandbox and CloudFoundry runs.
      this.updateRunningProject = updateRunningProject?.ToString() ?? string.Empty;
    }

    public Dictionary<string, string> ToDictionary()
    {
      return new Dictionary<string, string>
      {
        {"mode", projectRunMode},
        {"deployment_id", deploymentId},
        {"instant_deploy", updateRunningProject}
      };
    }

    /// <summary>
    /// The flag is passed as a bool, so local starts always report a value for instant_deploy.
    /// </summary>
    public static DeploymentStartApplicationEvent ForLocal(DeploymentIdentifier deploymentId, bool updateRunningProject)
    {
      return new DeploymentStartApplicationEvent(ProjectRunMode.Local, deploymentId, updateRunningProject);
    }

    public static DeploymentStartApplicationEvent ForSandbox(DeploymentIdentifier deploymentId)
    {
      return new DeploymentStartApplicationEvent(ProjectRunMode.Sandbox, deploymentId, null);
    }

    public static DeploymentStartApplicationEvent ForCloudFoundry(DeploymentIdentifier deploymentId)
    {
      return new DeploymentStartApplicationEvent(ProjectRunMode.CloudFoundry, deploymentId, null);
    }
  }
}
