/*
 * Analytics event for the end of a deployment. It can be built only through ForSuccess or
 * ForFailure, which fix the result. The run mode and result enums are converted to their names
 * once, at construction.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Runners;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class DeploymentCompletedApplicationEvent : IApplicationEvent
  {
    private readonly string deploymentId;
    private readonly string message;
    private readonly string projectRunMode;
    private readonly string deploymentResult;

    public string ApplicationEventType => "DEPLOYMENT_COMPLETED";

    /// <summary>
    /// Private, so the result and the reason stay paired. Enum.GetName returns null for a value
    /// that has no named member, and that null would then appear as a map value.
    /// </summary>
    private DeploymentCompletedApplicationEvent(ProjectRunMode projectRunMode, OperationResult operationResult,
      string deploymentId, string message)
    {
      this.deploymentId = deploymentId;
      this.message = message;
      this.projectRunMode = Enum.GetName(typeof(ProjectRunMode), projectRunMode);
      deploymentResult = Enum.GetName(typeof(OperationResult), operationResult);
    }

    public Dictionary<string, string> ToDictionary()
    {
      return new Dictionary<string, string>
      {
        {"mode", projectRunMode},
        {"result", deploymentResult},
        {"deployment_id", deploymentId},
        {"reason", message}
      };
    }

    public static DeploymentCompletedApplicationEvent ForSuccess(
      ProjectRunMode projectRunMode, DeploymentIdentifier deploymentId)
    {
      // Success passes an empty reason, so the reason key is still present and every completed
      // event has the same four keys.
      var successEvent = new DeploymentCompletedApplicationEvent(projectRunMode, OperationResult.Success,
        deploymentId.ID, string.Empty);
      return successEvent;
    }

    /// <summary>
    /// The failure message is sent unchanged as the reason. The deploymentId argument must be
    /// non-null, because its ID is read here.
    /// </summary>
    public static DeploymentCompletedApplicationEvent ForFailure(ProjectRunMode projectRunMode, string message,
      DeploymentIdentifier deploymentId)
    {
      var failureEvent = new DeploymentCompletedApplicationEvent(projectRunMode, OperationResult.Failure, deploymentId.ID,
        message);
      return failureEvent;
    }
  }
}
