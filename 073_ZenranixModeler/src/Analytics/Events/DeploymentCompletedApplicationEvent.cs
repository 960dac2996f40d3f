/*
 * Describes the end of a deployment: the run mode, whether it succeeded, the deployment id and a
 * failure reason. The private constructor leaves the two factory methods as the only way to create
 * it. Every instance is therefore either a success with an empty reason or a failure carrying a
 * message.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Runners;

namespace Zenranix.Modeler.Analytics.Events
{
    public class DeploymentCompletedApplicationEvent : IApplicationEvent
    {
        public string ApplicationEventType => "DEPLOYMENT_COMPLETED";

        private readonly string deploymentId;
        private readonly string message;
        private readonly string projectRunMode;
        private readonly string deploymentResult;

        private DeploymentCompletedApplicationEvent(ProjectRunMode projectRunMode, OperationResult operationResult, string deploymentId, string message)
        {
            this.deploymentId = deploymentId;
            this.message = message;
            // Enum values are stored as their member names, such as Success or Fail; Enum.GetName
            // gives null for a value with no named member.
            this.projectRunMode = System.Enum.GetName(typeof(ProjectRunMode), projectRunMode);
            this.deploymentResult = System.Enum.GetName(typeof(OperationResult), operationResult);
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["mode"] = this.projectRunMode,
                ["result"] = this.deploymentResult,
                ["deployment_id"] = this.deploymentId,
                ["reason"] = this.message,
            };
        }

        public static DeploymentCompletedApplicationEvent ForSuccess(ProjectRunMode projectRunMode, DeploymentIdentifier deploymentId)
        {
            // Success sends an empty reason, so the reason key is present in every payload.
            return new DeploymentCompletedApplicationEvent(projectRunMode, OperationResult.Success, deploymentId.ID, string.Empty);
        }

        public static DeploymentCompletedApplicationEvent ForFailure(ProjectRunMode projectRunMode, string message, DeploymentIdentifier deploymentId)
        {
            return new DeploymentCompletedApplicationEvent(projectRunMode, OperationResult.Fail, deploymentId.ID, message);
        }

    }
}
