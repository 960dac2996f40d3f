/*
 * Relays Sprintr project list changes for the project that is currently open. On every
 * ProjectsChanged it looks up the open project's file path and, if a cached Sprintr project
 * matches, raises SprintrProjectUpdated with it.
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
        private readonly ISprintrConnector sprintrConnector;
        private readonly IProjectManager projectManager;


        public event Action<ISprintrProject> SprintrProjectUpdated;

        public SprintrProjectUpdater([NotNull] ISprintrConnector sprintrConnector, [NotNull] IProjectManager projectManager)
        {
            this.sprintrConnector = sprintrConnector ?? throw new ArgumentNullException(nameof(sprintrConnector));
            this.projectManager = projectManager ?? throw new ArgumentNullException(nameof(projectManager));
            sprintrConnector.ProjectsChanged += UpdateCurrentSprintrProject;
        }

        private void UpdateCurrentSprintrProject()
        {
            // No event fires when no project is open or when the open project has no cached
            // Sprintr counterpart, for example after sign-out has cleared the list.
            var currentSprintrProject = (projectManager.Project != null) ? sprintrConnector.GetSprintrProject(projectManager.Project.FilePath) : null;
            if (currentSprintrProject == null)
                return;

            SprintrProjectUpdated?.Invoke(currentSprintrProject);
        }
    }
}
