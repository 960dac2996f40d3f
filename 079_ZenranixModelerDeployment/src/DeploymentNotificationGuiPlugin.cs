/*
 * Turns deployment and local-run events into user notifications. Init subscribes handlers to the
 * cloud deployer, the Cloud Foundry deployer and the local runner. Each handler shows a
 * notification with a title, message and icon. Success and progress notifications close after a
 * timeout. Failure notifications and notifications with a link stay open.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.Notifications;
using Zenranix.Modeler.Deployment.Cloud;
using Zenranix.Modeler.Deployment.CloudFoundry;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment
{
	[Service]
	internal class DeploymentNotificationGuiPlugin : GuiPluginBase
	{
		/// <summary>
		/// Passed as the timeout for every notification that closes on its own.
		/// </summary>
		private const int DEFAULT_TIMEOUT = 8;
		private readonly ICloudDeployer cloudDeployer;
		private readonly ICloudFoundryDeployer cloudFoundryDeployer;
		private readonly ILocalRunner localRunner;
		private readonly INotificationManager notificationManager;

		public DeploymentNotificationGuiPlugin( ICloudDeployer cloudDeployer, ICloudFoundryDeployer cloudFoundryDeployer, ILocalRunner localRunner, INotificationManager notificationManager )
		{
			this.cloudDeployer = cloudDeployer;
			this.cloudFoundryDeployer = cloudFoundryDeployer;
			this.localRunner = localRunner;
			this.notificationManager = notificationManager;
		}

		/// <summary>
		/// Must run before any events fire, otherwise those notifications are lost.
		/// </summary>
		public override void Init()
		{
			cloudDeployer.DeploymentStarted += OnCloudDeploymentStarted;
			cloudDeployer.DeploymentFinished += OnCloudDeploymentFinished;
			cloudFoundryDeployer.DeploymentStarted += OnCloudFoundryDeploymentStarted;
			cloudFoundryDeployer.DeploymentFinished += OnCloudFoundryDeploymentFinished;

			localRunner.RuntimeLaunching += OnRuntimeLaunching;
			localRunner.RuntimeStarted += OnRuntimeStarted;
			localRunner.RuntimeStartFailed += OnRuntimeStartFailed;
		}

		private void OnRuntimeLaunching()
		{
			notificationManager.Show(
				"Your app is starting",
				"Almost there! We will let you know once your app is ready to be viewed.",
				EtoIcons.AppStarting,
				timeout: DEFAULT_TIMEOUT );
		}

		/// <summary>
		/// When the native packager is also running, this handler stays silent and
		/// NativeDeploymentNotificationGuiPlugin shows the ready notification.
		/// </summary>
		private void OnRuntimeStarted()
		{
			if ( localRunner.NativePackagerStatus != ServiceStatus.Started )
			{
				notificationManager.Show(
					"Your app is running!",
					"You can now open the app in the browser.",
					EtoIcons.AppRunningLocally,
					timeout: DEFAULT_TIMEOUT );
			}
		}

		private void OnRuntimeStartFailed( string reason )
		{
			// No timeout is given, so this failure notice uses the notification manager's default.
			notificationManager.Show(
				"Something went wrong",
				"An error occurred while trying to run your app." + Environment.NewLine + "Please try again later and contact Zenranix Support if the issue persists.",
				EtoIcons.DeploymentFailed );
		}

		private void OnCloudFoundryDeploymentStarted( DeploymentIdentifier deploymentIdentifier )
		{
			notificationManager.Show(
				"Your app is being published",
				"We will notify you once your app is up and running.",
				EtoIcons.AppBeingDeployed,
				timeout: DEFAULT_TIMEOUT );
		}

		private void OnCloudFoundryDeploymentFinished( Cloud.CloudFoundryDeploymentResult result )
		{
			if ( result.Successful )
			{
				notificationManager.Show(
					"Your app is published!",
					"You can now check out your app online.",
					EtoIcons.DeploymentSucceeded,
					timeout: DEFAULT_TIMEOUT );
				return;
			}

			// On failure the link always points to the cloud deployer's portal address.
			notificationManager.Show(
				"Something went wrong",
				"An error occurred while publishing your app to the cloud.",
				EtoIcons.DeploymentFailed,
				urlTitle: "Visit Developer Portal",
				urlAddress: cloudDeployer.CloudPortalUri,
				subject: NotificationExternalLinkSubject.DeploymentFailed );
		}

		private void OnCloudDeploymentStarted( DeploymentIdentifier deploymentIdentifier )
		{
			notificationManager.Show(
				"Your app is being published",
				"We will notify you once your app is up and running.",
				EtoIcons.AppBeingDeployed,
				timeout: DEFAULT_TIMEOUT );
		}

		/// <summary>
		/// Regular cloud deployments can supply their own message and link, which replace the
		/// defaults.
		/// </summary>
		private void OnCloudDeploymentFinished( CloudDeploymentResult result )
		{
			if ( result.Successful )
			{
				// An empty or null message falls back to the generic success text.
				var message = string.IsNullOrEmpty( result.Message ) ? "You can now check out your app online." : result.Message;
				// A link is shown only when both the URL and its text are present.
				if ( !string.IsNullOrEmpty( result.LinkUrl ) && !string.IsNullOrEmpty( result.LinkText ) )
				{
					// linkUri stays null if LinkUrl does not parse as an absolute URI.
					Uri.TryCreate( result.LinkUrl, UriKind.Absolute, out var linkUri );
					notificationManager.Show(
						"Your app is published!",
						message,
						EtoIcons.DeploymentSucceeded,
						urlTitle: result.LinkText,
						urlAddress: linkUri,
						subject: NotificationExternalLinkSubject.DeploymentSucceeded );
				}
				else
				{
					// Without a link, the success notification closes after the timeout.
					notificationManager.Show(
						"Your app is published!",
						message,
						EtoIcons.DeploymentSucceeded,
						timeout: DEFAULT_TIMEOUT );
				}
				return;
			}

			// An empty or null message falls back to the generic error text.
			var errorMessage = string.IsNullOrEmpty( result.Message ) ? "An error occurred while publishing your app to the cloud." : result.Message;
			var cloudPortalUri = cloudDeployer.CloudPortalUri;
			// When the result supplies both link text and URL, its URL replaces the portal
			// address. The button title still reads "Visit Developer Portal".
			if ( !string.IsNullOrEmpty( result.LinkText ) && !string.IsNullOrEmpty( result.LinkUrl ) )
			{
				cloudPortalUri = new Uri( result.LinkUrl, UriKind.Absolute );
			}

			notificationManager.Show(
				"Something went wrong",
				errorMessage,
				EtoIcons.DeploymentFailed,
				urlTitle: "Visit Developer Portal",
				urlAddress: cloudPortalUri,
				subject: NotificationExternalLinkSubject.DeploymentFailed );
		}
	}
}
