/*
 * Tracks the sprint of the open project and passes it on through SprintChanged, together with
 * whether the project is a Sprintr project. Opening a Sprintr project subscribes to its sprint
 * changes and publishes the current sprint. Opening any other project, or closing one, publishes
 * NO_SPRINT with false.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.VersionControl.View.Sprintr
{
	public class StoriesViewModel : ToolWindowContentViewModelBase
	{
		private readonly IOnlineServicesManager onlineServicesManager;
		private readonly IGuiThreadExecutor guiThreadExecutor;

		public StoriesViewModel(IProjectManager projectManager, IOnlineServicesManager onlineServicesManager, IGuiThreadExecutor guiThreadExecutor)
		{
			this.onlineServicesManager = onlineServicesManager;
			this.guiThreadExecutor = guiThreadExecutor;
			projectManager.ProjectOpened += OnProjectOpened;
			projectManager.ProjectClosed += OnProjectClosed;
		}

		public event Action<Sprint, bool> SprintChanged;

		private void OnProjectClosed(IProject project, bool isClosing)
		{
			project.SprintChanged -= OnSprintChanged;
			UpdateUI(Sprint.NO_SPRINT, false);
		}

		private void OnProjectOpened(IProject project, bool isNew)
		{
			if (onlineServicesManager.IsSprintrProject(project))
			{
				project.SprintChanged += OnSprintChanged;
				UpdateUI(project.Sprint, true);
			}
			else
			{
				UpdateUI(Sprint.NO_SPRINT, false);
			}
		}

		private void OnSprintChanged(Sprint sprint)
		{
			// Sprint updates from the project go through the GUI thread executor before the badge
			// and listeners are touched.
			guiThreadExecutor.Execute(() => UpdateUI(sprint, true));
		}

		private void UpdateUI(Sprint sprint, bool isSprintrProject)
		{
			// The badge is shown only for a real sprint and carries the story count, so a sprint
			// with 5 stories shows 5.
			UpdateBadge(sprint != Sprint.NO_SPRINT, sprint.Stories.Count, ToolWindowBadgeSeverity.Normal);
			SprintChanged?.Invoke(sprint, isSprintrProject);
		}
	}
}
