/*
 * Re-raises connector project changes as SprintrProjectUpdated for the project that is currently
 * open. After construction, each ProjectsChanged event looks up the Sprintr project matching the
 * open project's file path. Nothing is raised when no project is open or the connector finds no
 * match.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sprintr
{
	[Service]
	public class SprintrProjectUpdater : ISprintrProjectUpdater
	{
		public event Action<ISprintrProject> SprintrProjectUpdated;

		public SprintrProjectUpdater([NotNull] ISprintrConnector sprintrConnector, [NotNull] IProjectManager projectManager)
		{
			this.sprintrConnector = sprintrConnector ?? throw new ArgumentNullException(nameof(sprintrConnector));
			this.projectManager = projectManager ?? throw new ArgumentNullException(nameof(projectManager));
			sprintrConnector.ProjectsChanged += UpdateCurrentSprintrProject;
		}

		private void UpdateCurrentSprintrProject()
		{
			var project = projectManager.Project;
			var sprintrProject = project is null ? null : sprintrConnector.GetSprintrProject(project.FilePath);
			if (sprintrProject is null)
				return;

			SprintrProjectUpdated?.Invoke(sprintrProject);
		}

		private readonly ISprintrConnector sprintrConnector;
		private readonly IProjectManager projectManager;
	}
}
