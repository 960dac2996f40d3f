/*
 * Describes the start of a deployment in one of three run modes, built only through the factory
 * methods behind a private constructor. Only ForLocal supplies the flag for updating a running
 * project; the other modes pass null.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Runners;

namespace Zenranix.Modeler.Analytics.Events
{
    public class DeploymentStartApplicationEvent : IApplicationEvent
    {
        public string ApplicationEventType => "DEPLOYMENT_START";

        private readonly string deploymentId;
        private readonly string projectRunMode;
        private readonly string updateRunningProject;

        private DeploymentStartApplicationEvent(ProjectRunMode projectRunMode, DeploymentIdentifier deploymentId, bool? updateRunningProject)
        {
            // Only the identifier's ID string is kept.
            this.deploymentId = deploymentId.ID;
            this.projectRunMode = System.Enum.GetName(typeof(ProjectRunMode), projectRunMode);
            // A null flag becomes an empty string, so the instant_deploy key is always sent.
            // ForLocal with true gives True, while sandbox and Cloud Foundry send an empty value.
            this.updateRunningProject = updateRunningProject.HasValue ? updateRunningProject.Value.ToString() : string.Empty;
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["mode"] = this.projectRunMode,
                ["deployment_id"] = this.deploymentId,
                ["instant_deploy"] = this.updateRunningProject,
            };
        }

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
