using System;
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment.Cloud;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
    /// <summary>
    /// Deploys the current project to Cloud Foundry: builds its deployment package, then pushes it
    /// with the connector (which reads the saved Cloud Foundry settings) in the background.
    /// </summary>
    [Service]
    internal class CloudFoundryDeployer : ICloudFoundryDeployer
    {
        private readonly IProjectManager projectManager;
        private readonly IDeployer deployer;
        private readonly ICloudFoundryConnector connector;
        private readonly IBackgroundExecutor backgroundExecutor;

        public event Action<DeploymentIdentifier> DeploymentStarted = _ => { };

        public event Action<CloudFoundryDeploymentResult> DeploymentFinished = _ => { };

        public CloudFoundryDeployer(IProjectManager projectManager, IDeployer deployer, ICloudFoundryConnector connector,
            IBackgroundExecutor backgroundExecutor)
        {
            this.projectManager = projectManager;
            this.deployer = deployer;
            this.connector = connector;
            this.backgroundExecutor = backgroundExecutor;
        }

        public void Deploy()
        {
            var project = projectManager.Project;
            var deploymentId = new DeploymentIdentifier();
            var mdaFilePath = Path.Combine(Path.GetTempPath(), project.Name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmm") + ".mda");

            // The package is built first; when that fails the deployment finishes here, unstarted.
            if (!deployer.CreateDeploymentArchive(project, mdaFilePath))
            {
                DeploymentFinished(new CloudFoundryDeploymentResult(deploymentId, Result.Failure("Failed to create the deployment package.")));
                return;
            }

            DeploymentStarted(deploymentId);
            backgroundExecutor.Execute(
                () => connector.Push(mdaFilePath),
                result => DeploymentFinished(new CloudFoundryDeploymentResult(deploymentId, result)),
                exception => DeploymentFinished(new CloudFoundryDeploymentResult(deploymentId, Result.Failure(exception))));
        }
    }
}
