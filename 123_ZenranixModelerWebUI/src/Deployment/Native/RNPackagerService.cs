using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.NotificationWindows;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
	/// <summary>Service that provides access to an RNPackager instance</summary>
	[Service]
	internal class RNPackagerService : IRNPackagerService
	{
		private readonly IProcessRunner processRunner;
		private readonly IProjectManager projectManager;
		private readonly IWebUIControls webUIControls;

		/// <summary>
		/// At most one packager per service; null means none is running.
		/// </summary>
		private RNPackager packager;

		public RNPackagerService(IProcessRunner processRunner, IProjectManager projectManager, IWebUIControls webUIControls)
		{
			this.processRunner = processRunner;
			this.projectManager = projectManager;
			this.webUIControls = webUIControls;

			// Closing a project stops and drops the packager, so the next Start begins a fresh one
			// for the new project.
			projectManager.ProjectClosed += delegate
			{
				packager?.Stop();
				packager = null;
			};
		}

		/// <summary>Starts a packager process, or notifies the user if a packager process is already running</summary>
		public void Start()
		{
			// A second Start while one is running only notifies; it does not restart.
			if (packager != null)
			{
				webUIControls.ShowNotification("Packager is already running.", NotificationIcons.Info);
				return;
			}
			webUIControls.ShowNotification("Packager is starting...", NotificationIcons.Info);
			packager = new RNPackager(processRunner, projectManager);
			packager.PackagerCrashed += delegate
			{
				webUIControls.ShowNotification("Packager closed unexpectedly! Please export again to restart the packager", NotificationIcons.Failure);
				// Clearing the field lets a later Start launch a new packager.
				packager = null;
			};
			// Events are wired before starting so an early termination is not missed; Start returns
			// once the packager is ready.
			packager.Start();
			webUIControls.ShowNotification("Packager has started! You can now open the application.", NotificationIcons.Success);
		}
	}
}
