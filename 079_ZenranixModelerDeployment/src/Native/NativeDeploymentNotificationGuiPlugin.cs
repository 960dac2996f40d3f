/*
 * Shows native-app notifications. A "running" notice appears once both the runtime and the native
 * packager have started. Each start event checks the other's status, so whichever finishes second
 * triggers the notice. Packager failure notices are debounced so that a burst of failures gives
 * one notification.
 */
using System;
using Zenranix.Modeler.Core.View.Notifications;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.Native
{
	[Service]
	internal class NativeDeploymentNotificationGuiPlugin : GuiPluginBase
	{
		private const int DEFAULT_TIMEOUT = 8;
		private readonly ILocalRunner localRunner;
		private readonly INativePackagerManager nativePackagerManager;
		private readonly INotificationManager notificationManager;

		/// <summary>
		/// Null until the first failure notification is shown.
		/// </summary>
		private DateTime? timeOfLastNativePackagerFailure;

		public NativeDeploymentNotificationGuiPlugin( ILocalRunner localRunner, INativePackagerManager nativePackagerManager, INotificationManager notificationManager )
		{
			this.localRunner = localRunner;
			this.nativePackagerManager = nativePackagerManager;
			this.notificationManager = notificationManager;
		}

		public override void Init()
		{
			localRunner.RuntimeStarted += OnRuntimeStarted;
			localRunner.NativePackagerStarted += OnNativePackagerStarted;
			nativePackagerManager.ServingPackagerFailed += OnNativeServingPackagerManagerFailed;
		}

		/// <summary>
		/// If the packager has not started yet, OnNativePackagerStarted shows the notice later.
		/// </summary>
		private void OnRuntimeStarted()
		{
			if ( localRunner.NativePackagerStatus == ServiceStatus.Started )
			{
				ShowNativeReadyNotification();
			}
		}

		/// <summary>
		/// Covers the case where the packager starts after the runtime.
		/// </summary>
		private void OnNativePackagerStarted()
		{
			if ( localRunner.RuntimeStatus == ServiceStatus.Started )
			{
				ShowNativeReadyNotification();
			}
		}

		private void OnNativeServingPackagerManagerFailed()
		{
			if ( timeOfLastNativePackagerFailure != null )
			{
				// Suppresses failures less than one second after the last one shown. The time is
				// updated only when a notice is shown. For example, failures at 0.0 s, 0.5 s and
				// 1.2 s show notices at 0.0 s and 1.2 s.
				if ( DateTime.Now.Subtract( timeOfLastNativePackagerFailure.Value ).TotalSeconds < 1 )
				{
					// Debounce multiple triggers for the same error
					return;
				}
			}

			notificationManager.Show(
				"Failed to load the native application",
				"Please check the native logs in the deployment folder for more info.",
				EtoIcons.DeploymentFailed,
				timeout: DEFAULT_TIMEOUT );
			timeOfLastNativePackagerFailure = DateTime.Now;
		}

		private void ShowNativeReadyNotification()
		{
			notificationManager.Show(
				"Your app is running!",
				"You can now open it in the Make It Native app.",
				EtoIcons.PhoneReady,
				timeout: DEFAULT_TIMEOUT );
		}
	}
}
