/*
 * Tracks whether the application runtime is active, either started locally or deployed to a cloud
 * target, and re-raises that as RuntimeStarted and RuntimeStopped events for GUI code. Init
 * subscribes to the local runner, both cloud deployers and the project manager. Each handler
 * recomputes the application root URL before raising its own event, so listeners read a current
 * URL. The constructor stores itself in the static Instance property, which GoToUrl and
 * ApplicationRootUrl rely on, so those helpers only work once an instance has been constructed.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Deployment.Cloud;
using Zenranix.Modeler.Deployment.CloudFoundry;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.View
{
    [Service]
    public class RuntimeEventsPlugin : GuiPluginBase
    {
        readonly ILocalRunner localRunner;
        readonly ICloudDeployer cloudDeployer;
        readonly ICloudFoundryDeployer cloudFoundryDeployer;
        readonly IProjectManager projectManager;
        readonly IRunProfileManager runProfileManager;
        readonly IUrlOpener urlOpener;
        string applicationRootUrl;
        /// <summary>
        /// Set only by a successful cloud deployment and cleared only when the local runner reports
        /// a stop.
        /// </summary>
        bool cloudDeploymentFinished;

        public RuntimeEventsPlugin([NotNull] ILocalRunner localRunner, [NotNull] IProjectManager projectManager, [NotNull] IRunProfileManager runProfileManager, [NotNull] IUrlOpener urlOpener, [NotNull] ICloudFoundryDeployer cloudFoundryDeployer, [NotNull] ICloudDeployer cloudDeployer)
        {
            if (localRunner == null)
            {
                throw new ArgumentNullException(nameof(localRunner));
            }

            this.localRunner = localRunner;
            if (projectManager == null)
            {
                throw new ArgumentNullException(nameof(projectManager));
            }

            this.projectManager = projectManager;
            if (runProfileManager == null)
            {
                throw new ArgumentNullException(nameof(runProfileManager));
            }

            this.runProfileManager = runProfileManager;
            if (urlOpener == null)
            {
                throw new ArgumentNullException(nameof(urlOpener));
            }

            this.urlOpener = urlOpener;
            if (cloudFoundryDeployer == null)
            {
                throw new ArgumentNullException(nameof(cloudFoundryDeployer));
            }

            this.cloudFoundryDeployer = cloudFoundryDeployer;
            if (cloudDeployer == null)
            {
                throw new ArgumentNullException(nameof(cloudDeployer));
            }

            this.cloudDeployer = cloudDeployer;
            // The last constructed instance wins; before any construction, Instance is null and
            // the static helpers throw NullReferenceException.
            Instance = this;
        }

        public static RuntimeEventsPlugin Instance { get; private set; }

        /// <summary>
        /// True while the local runner is started, or after a successful cloud deployment until the
        /// next local stop.
        /// </summary>
        public bool RuntimeActive => localRunner.RuntimeStatus == ServiceStatus.Started || cloudDeploymentFinished;

        public event Action RuntimeStarted;

        public event Action RuntimeStopped;

        public static void GoToUrl(string url)
        {
            Instance.urlOpener.OpenUrl(url);
        }

        public static string ApplicationRootUrl(IProject project)
        {
            // For example, in Sandbox mode with a run profile AppUrl, that address is returned;
            // when running locally, the project's active configuration URL is returned.
            return Instance.applicationRootUrl ?? project.Settings.ConfigurationSettings.ActiveConfiguration.ApplicationRootUrl;
        }

        public override void Init()
        {
            localRunner.RuntimeStarted += OnRuntimeStarted;
            localRunner.RuntimeStopped += OnRuntimeStopped;
            // A deployment start raises RuntimeStarted at once, before its outcome is known; a
            // failed finish raises no further event.
            cloudDeployer.DeploymentStarted += _ => OnRuntimeStarted();
            cloudDeployer.DeploymentFinished += result => OnDeploymentFinished(result.Successful);
            cloudFoundryDeployer.DeploymentStarted += _ => OnRuntimeStarted();
            cloudFoundryDeployer.DeploymentFinished += result => OnDeploymentFinished(result.Successful);
            // Recomputes the URL when a project opens, so it follows that project's run profile
            // even if no runtime event has occurred.
            projectManager.ProjectOpened += delegate
            {
                DetermineApplicationRootUrl();
            };
        }

        void OnRuntimeStarted()
        {
            DetermineApplicationRootUrl();
            RuntimeStarted?.Invoke();
        }

        void OnRuntimeStopped()
        {
            // Cleared before recomputing, so RuntimeActive afterwards depends only on the local
            // runner.
            cloudDeploymentFinished = false;
            DetermineApplicationRootUrl();
            RuntimeStopped?.Invoke();
        }

        void OnDeploymentFinished(bool successful)
        {
            // A failed deployment changes neither the flag nor the URL.
            if (successful)
            {
                cloudDeploymentFinished = true;
                DetermineApplicationRootUrl();
                RuntimeStarted?.Invoke();
            }
        }

        void DetermineApplicationRootUrl()
        {
            // Only the cloud modes (Sandbox and CloudFoundry) take the address from the active run
            // profile. Running locally, or a cloud profile whose address is null, leaves the field
            // null, so ApplicationRootUrl falls back to the active configuration's setting.
            bool usesRunProfileUrl = runProfileManager.ActiveRunMode == ProjectRunMode.Sandbox || runProfileManager.ActiveRunMode == ProjectRunMode.CloudFoundry;
            applicationRootUrl = (usesRunProfileUrl ? runProfileManager.AppUrl : null);
        }
    }
}
