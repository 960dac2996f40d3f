/*
 * Starts local and sandbox runs through runProfileManager and forwards its run-mode changes. It
 * also turns start and finish events from the cloud and Cloud Foundry deployers into analytics
 * events. Only cloud deployments, and sandbox runs that fail to start, raise this class's own
 * finished, failed or aborted events. All subscriptions are made in the constructor.
 */
using System;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Deployment.Cloud;
using Zenranix.Modeler.Deployment.CloudFoundry;
using Zenranix.Modeler.Deployment.Events;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using DeploymentStartAnalyticsEvent = Zenranix.Modeler.Deployment.Events.DeploymentStartAnalyticsEvent;
using DeploymentCompletedAnalyticsEvent = Zenranix.Modeler.Deployment.Events.DeploymentCompletedAnalyticsEvent;

namespace Zenranix.Modeler.Deployment
{
	[Service]
	internal class DeploymentManager : IDeploymentManager
	{
		private readonly IRunProfileManager runProfileManager;
		private readonly IAnalyticsEventManager analyticsEventManager;

		public event Action DeploymentFinished;
		public event Action DeploymentFailed;
		public event Action DeploymentAborted;
		public event Action<ProjectRunMode> RunModeChanged;

		public bool IsSandbox => this.runProfileManager.IsSandbox;

		public DeploymentManager(IAnalyticsEventManager analyticsEventManager, ICloudDeployer cloudDeployer,
			ICloudFoundryDeployer cloudFoundryDeployer, IRunProfileManager runProfileManager)
		{
			this.analyticsEventManager = analyticsEventManager;

			this.runProfileManager = runProfileManager;
			// Subscribed once here. The handler simply re-raises the event to this class's
			// listeners.
			this.runProfileManager.RunModeChanged += this.OnRunModeChanged;

			cloudDeployer.DeploymentStarted += this.OnCloudDeploymentStarted;
			cloudDeployer.DeploymentFinished += this.OnCloudDeploymentFinished;

			cloudFoundryDeployer.DeploymentStarted += this.OnCloudFoundryDeploymentStarted;
			cloudFoundryDeployer.DeploymentFinished += this.OnCloudFoundryDeploymentFinished;
		}

		public void RunLocally(IConfiguration configuration)
		{
			using var _ = PerformanceLogger.Measure(PerformanceLogDefinitions.DeploymentRun);
			// The mode is set before RunProject, so the run uses Local whatever mode was active
			// before.
			this.runProfileManager.ActiveRunMode = ProjectRunMode.Local;
			this.runProfileManager.RunProject(configuration);
		}

		/// <summary>
		/// Passes no configuration. A false result from RunProject raises DeploymentAborted, and
		/// success raises nothing here.
		/// </summary>
		public void RunInSandbox()
		{
			this.runProfileManager.ActiveRunMode = ProjectRunMode.Sandbox;
			if (!this.runProfileManager.RunProject(null))
			{
				this.DeploymentAborted?.Invoke();
			}
		}

		private void OnRunModeChanged(ProjectRunMode projectRunMode)
		{
			this.RunModeChanged?.Invoke(projectRunMode);
		}

		private void OnCloudDeploymentStarted(DeploymentIdentifier deploymentIdentifier)
		{
			// SendEvent takes a factory, so the event object is built by the analytics manager
			// rather than here.
			this.analyticsEventManager.SendEvent(() =>
				DeploymentStartAnalyticsEvent.ForSandbox(deploymentIdentifier));
		}

		/// <summary>
		/// Success sends a completion event and raises DeploymentFinished. Failure sends the
		/// result's message and raises DeploymentFailed. Both are tagged with the sandbox mode and
		/// the deployment's identifier.
		/// </summary>
		private void OnCloudDeploymentFinished(CloudDeploymentResult result)
		{
			if (result.Successful)
			{
				this.analyticsEventManager.SendEvent(() =>
					DeploymentCompletedAnalyticsEvent.ForSuccess(ProjectRunMode.Sandbox,
						result.DeploymentIdentifier));

				this.DeploymentFinished?.Invoke();
			}
			else
			{
				this.analyticsEventManager.SendEvent(() =>
					DeploymentCompletedAnalyticsEvent.ForFailure(ProjectRunMode.Sandbox, result.Message,
						result.DeploymentIdentifier));

				this.DeploymentFailed?.Invoke();
			}
		}

		private void OnCloudFoundryDeploymentStarted(DeploymentIdentifier deploymentIdentifier)
		{
			this.analyticsEventManager.SendEvent(() =>
				DeploymentStartAnalyticsEvent.ForCloudFoundry(deploymentIdentifier));
		}

		/// <summary>
		/// Only sends analytics. Cloud Foundry results raise none of this class's deployment
		/// events.
		/// </summary>
		private void OnCloudFoundryDeploymentFinished(CloudFoundryDeploymentResult result)
		{
			if (result.Successful)
			{
				this.analyticsEventManager.SendEvent(() =>
					DeploymentCompletedAnalyticsEvent.ForSuccess(ProjectRunMode.CloudFoundry,
						result.DeploymentIdentifier));
			}
			else
			{
				this.analyticsEventManager.SendEvent(() =>
					DeploymentCompletedAnalyticsEvent.ForFailure(ProjectRunMode.CloudFoundry, result.ErrorMessage,
						result.DeploymentIdentifier));
			}
		}
	}
}
