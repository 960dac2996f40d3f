/*
 * Contract for deploying a project to the cloud, with start and finish events, an abort call, and
 * a portal URI it can open.
 */
using System;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Deployment.Cloud
{
    public interface ICloudDeployer
    {
        event Action<DeploymentIdentifier> DeploymentStarted;
        event Action<CloudDeploymentResult> DeploymentFinished;

        Uri CloudPortalUri { get; }

        bool DeployToCloud(IProject project);

        void Abort();
        void OpenCloudPortal();
    }
}
