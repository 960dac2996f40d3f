using System;
using Zenranix.Modeler.Deployment.Cloud;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
    /// <summary>
    /// Deploys the current project to Cloud Foundry.
    /// </summary>
    public interface ICloudFoundryDeployer
    {
        /// <summary>
        /// Invokes DeploymentStarted when deployment of the current project is started asynchronously.
        /// </summary>
        event Action<DeploymentIdentifier> DeploymentStarted;

        /// <summary>
        /// Invokes DeploymentFinished when deployment of the current project is (a)synchronously finished.
        /// </summary>
        event Action<CloudFoundryDeploymentResult> DeploymentFinished;

        /// <summary>
        /// Subscribe to the events before calling this, because the finished event may fire
        /// synchronously.
        /// </summary>
        void Deploy();
    }
}
