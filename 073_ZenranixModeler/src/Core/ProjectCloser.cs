/*
 * Closes the open project step by step, and any step that can refuse is allowed to cancel the
 * close. The first part stops the local runner, saves the window layout and open editors, resolves
 * merge documents that have modal editors, closes the editors and hides the tool windows. If any
 * of these refuses, the method returns false and the project stays open. After that, background
 * checks are shut down, the project manager and plug-ins are notified, and the file lock and
 * allowed path are released. The file also defines the event data that carries a newly created
 * project and an optional project ID.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Core
{
	[Service]
	internal class ProjectCloser : IProjectCloser
	{
		private readonly IProjectManager projectManager;
		private readonly IBackgroundChecker backgroundChecker;
		private readonly IFileSystem fileSystem;
		private readonly IFileLocker fileLocker;
		private readonly ITabbedEditorManager tabbedEditorManager;
		private readonly ILocalRunner localRunner;
		private readonly IToolWindowManager toolWindowManager;
		private readonly IPluginManager pluginManager;
		private readonly IProjectAnalyticsEventManager projectAnalyticsEventManager;
		private readonly IMainWindowManager mainWindowManager;
		private readonly IMergingDocumentCloseBehavior mergingDocumentCloseBehavior;

		public ProjectCloser(IProjectManager projectManager,
			IBackgroundChecker backgroundChecker,
			IFileSystem fileSystem,
			IFileLocker fileLocker,
			ITabbedEditorManager tabbedEditorManager,
			ILocalRunner localRunner,
			IToolWindowManager toolWindowManager,
			IPluginManager pluginManager,
			IProjectAnalyticsEventManager projectAnalyticsEventManager,
			IMainWindowManager mainWindowManager,
			IMergingDocumentCloseBehavior mergingDocumentCloseBehavior)
		{
			this.projectManager = projectManager;
			this.backgroundChecker = backgroundChecker;
			this.fileSystem = fileSystem;
			this.fileLocker = fileLocker;
			this.tabbedEditorManager = tabbedEditorManager;
			this.localRunner = localRunner;
			this.toolWindowManager = toolWindowManager;
			this.pluginManager = pluginManager;
			this.projectAnalyticsEventManager = projectAnalyticsEventManager;
			this.mainWindowManager = mainWindowManager;
			this.mergingDocumentCloseBehavior = mergingDocumentCloseBehavior;
		}


		/// <summary>
		/// Closes the current project.
		/// </summary>
		public bool CloseProject(bool applicationIsClosing)
		{
			// With no open project, closing counts as successful, so callers such as application
			// shutdown can go ahead.
			var project = projectManager.Project;
			if (project == null)
				return true;

			// A runner that cannot be stopped blocks the close, and the console is brought forward
			// to show why.
			if (!localRunner.Stop())
			{
				toolWindowManager.ActivateConsoleDock();
				return false;
			}
			// Layout and open editors are saved before the editors are closed, so the list that
			// gets recorded is still complete.
			mainWindowManager.SaveToolWindowsLayout();
			tabbedEditorManager.SaveOpenEditors(project);
			// From here each refusal returns false, but the layout and editor list saved above
			// stay saved.
			if (!mergingDocumentCloseBehavior.CancelResolutionForDocumentsWithModalEditors())
				return false;
			if (!tabbedEditorManager.TryCloseAllEditors())
				return false;
			toolWindowManager.HideAllToolWindows();

			// The teardown below cannot be cancelled, so it only runs once every editor has
			// closed.
			backgroundChecker.Shutdown();
			projectAnalyticsEventManager.RegisterProjectClosed();
			// The project is cleared before the closed event is raised, so handlers already see no
			// current project. The local variable keeps the closed project for the event, the
			// plug-in notice and the file cleanup.
			projectManager.Project = null;
			projectManager.RaiseProjectClosed(project, applicationIsClosing);
			// Plug-ins are only told about the close when a plug-in manager was injected.
			pluginManager?.HandleProjectClosed(project);
			// The lock and allowed directory are released last, using paths from the captured
			// project.
			fileLocker.ReleaseLock(project.FilePath);
			fileSystem.RemoveAllowedPath(project.ProjectDir);
			return true;
		}
	}

	/// <summary>
	/// Event data for a new project, holding the project and an optional SprintrProjectID.
	/// </summary>
	public class ProjectCreatedEventArgs : EventArgs
	{
		public ProjectCreatedEventArgs(IProject project, Option<string> sprintrProjectID)
		{
			Project = project;
			SprintrProjectID = sprintrProjectID;
		}

		public IProject Project { get; }

		public Option<string> SprintrProjectID { get; }
	}
}
