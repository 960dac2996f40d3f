/*
 * Gives the runtime controls access to the local runner. It starts the app in local run mode,
 * stops it and records the stop in analytics, and forwards the runner's launching and
 * deployment-failed events. It also decides whether the built-in database browse button is shown.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.RALMETIXGui;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Deployment.Local
{
	internal class RuntimeControlContext : IRuntimeControlContext
	{
		private readonly ILocalRunner localRunner;
		private readonly IRunProfileManager runProfileManager;
		private readonly IAnalyticsEventManager analyticsEventManager;
		private readonly IProjectManager projectManager;

		public event Action RuntimeLaunching;

		public event Action DeploymentFailed;

		/// <summary>
		/// A null localRunner or runProfileManager throws ArgumentNullException.
		/// </summary>
		public RuntimeControlContext( [NotNull] ILocalRunner localRunner, [NotNull] IRunProfileManager runProfileManager, [NotNull] IAnalyticsEventManager analyticsEventManager, IProjectManager projectManager )
		{
			if ( localRunner == null )
			{
				throw new ArgumentNullException( nameof( localRunner ) );
			}

			if ( runProfileManager == null )
			{
				throw new ArgumentNullException( nameof( runProfileManager ) );
			}

			this.localRunner = localRunner;
			this.runProfileManager = runProfileManager;
			this.analyticsEventManager = analyticsEventManager;
			this.projectManager = projectManager;

			// The handlers are attached in the constructor and stay attached for as long as the
			// runner raises events. Each event fires only if someone has subscribed.
			localRunner.RuntimeLaunching += RaiseRuntimeLaunching;
			localRunner.DeploymentFailed += () => DeploymentFailed?.Invoke();
		}

		public bool ShowBrowseBuiltInDatabaseButton()
		{
			// With no open project the button is hidden.
			var project = projectManager.Project;
			if ( project == null )
			{
				return false;
			}

			// The button is shown only when the active configuration uses the HSQLDB database
			// type.
			return project.Settings.ConfigurationSettings.ActiveConfiguration.DatabaseType == DatabaseType.Hsqldb;
		}

		#region interface IRuntimeControlContext

		public bool CanStartServer()
		{
			// Starting is always allowed.
			return true;
		}

		public void StartServer()
		{
			// Switches the run mode before running, so starting from here always uses the local
			// run mode.
			runProfileManager.ActiveRunMode = ProjectRunMode.Local;

			// With no open project, a null configuration is passed on.
			runProfileManager.RunProject(projectManager.Project?.Settings.ConfigurationSettings.ActiveConfiguration);
		}

		public void StopServer()
		{
			// The result of Stop is recorded in the analytics event. The event is supplied as a
			// factory lambda.
			var runtimeStopped = localRunner.Stop();

			analyticsEventManager.SendEvent(() => new StopAppAnalyticsEvent(runtimeStopped));
		}

		#endregion

		private void RaiseRuntimeLaunching()
		{
			RuntimeLaunching?.Invoke();
		}
	}
}
