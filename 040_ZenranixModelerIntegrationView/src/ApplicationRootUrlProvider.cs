/*
 * Reports where the running application can be reached and whether a runtime is active. The
 * constructor stores four required services, throwing ArgumentNullException for any that is null,
 * and then subscribes to runner and deployer events through Init. Those events maintain one shared
 * flag: a successful cloud or CloudFoundry deployment sets it, and a stopped local runtime clears
 * it. RuntimeActive combines that flag with the local runner's status.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Deployment.Cloud;
using Zenranix.Modeler.Deployment.CloudFoundry;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    [Service]
    public class ApplicationRootUrlProvider : IApplicationRootUrlProvider
    {
        private readonly ILocalRunner localRunner;
        private readonly ICloudDeployer cloudDeployer;
        private readonly ICloudFoundryDeployer cloudFoundryDeployer;
        private readonly IRunProfileManager runProfileManager;

        /// <summary>
        /// Set by a successful deployment of either kind and cleared only by RuntimeStopped; failed
        /// deployment results leave it unchanged.
        /// </summary>
        private bool cloudDeploymentFinishedSuccesfully;

        public ApplicationRootUrlProvider([NotNull] ILocalRunner localRunner, [NotNull] IRunProfileManager runProfileManager,
            [NotNull] ICloudFoundryDeployer cloudFoundryDeployer, [NotNull] ICloudDeployer cloudDeployer)
        {
            this.localRunner = localRunner ?? throw new ArgumentNullException(nameof(localRunner));
            this.runProfileManager = runProfileManager ?? throw new ArgumentNullException(nameof(runProfileManager));
            this.cloudFoundryDeployer = cloudFoundryDeployer ?? throw new ArgumentNullException(nameof(cloudFoundryDeployer));
            this.cloudDeployer = cloudDeployer ?? throw new ArgumentNullException(nameof(cloudDeployer));
            Init();
        }

        /// <summary>
        /// True while the local runtime reports Started, or after a successful deployment until the
        /// next RuntimeStopped event.
        /// </summary>
        public bool RuntimeActive => localRunner.RuntimeStatus == ServiceStatus.Started || cloudDeploymentFinishedSuccesfully;

        ///<summary>
        /// returns the application base URL based on the provided project 
        ///</summary>
        ///<param name="project">project</param>
        ///<returns>A string that contains the application base URL</returns>
        public string ApplicationRootUrl(IProject project)
        {
            // In CloudFoundry and Local run modes the URL comes from the run profile manager and
            // project is not read; in any other mode it comes from the project's active
            // configuration.
            if (runProfileManager.ActiveRunMode == ProjectRunMode.CloudFoundry || runProfileManager.ActiveRunMode == ProjectRunMode.Local)
            {
                return runProfileManager.AppUrl;
            }
            return project.Settings.ConfigurationSettings.ActiveConfiguration.ApplicationRootUrl;
        }

        public void Init()
        {
            // The constructor already calls Init; each further call adds these three handlers once
            // more.
            localRunner.RuntimeStopped += OnRuntimeStopped;
            cloudDeployer.DeploymentFinished += OnDeploymentFinished;
            cloudFoundryDeployer.DeploymentFinished += OnCloudFoundryDeploymentFinished;
        }

        private void OnRuntimeStopped() => cloudDeploymentFinishedSuccesfully = false;

        private void OnDeploymentFinished(CloudDeploymentResult result)
        {
            if (result.Successful)
                cloudDeploymentFinishedSuccesfully = true;
        }

        private void OnCloudFoundryDeploymentFinished(CloudFoundryDeploymentResult result)
        {
            if (result.Successful)
                cloudDeploymentFinishedSuccesfully = true;
        }
    }
}
