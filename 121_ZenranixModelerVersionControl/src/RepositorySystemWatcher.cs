/*
 * Raises RepositoryChanged when a file under an open versioned project's folder is written.
 * Because the constructor subscribes to the project manager, the watcher lives from project open
 * to project close. OnProjectOpened creates it only for versioned projects, and OnProjectClosing
 * disposes it.
 */
using System;
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    public class RepositorySystemWatcher : IRepositorySystemWatcher
    {
        public event EventHandler RepositoryChanged;

        private readonly IProjectManager projectManager;
        private readonly IVersionControlManager versionControlManager;
        private FileSystemWatcher watcher;

        public RepositorySystemWatcher(IProjectManager projectManager, IVersionControlManager versionControlManager)
        {
            this.projectManager = projectManager;
            this.versionControlManager = versionControlManager;
            projectManager.ProjectOpened += OnProjectOpened;
            projectManager.ProjectClosing += OnProjectClosing;
        }

        private void OnProjectClosing(IProject project, bool isNewProject)
        {
            watcher?.Dispose();
        }

        private void OnProjectOpened(IProject project, bool isNewProject)
        {
            if (!versionControlManager.GetProjectVersioningInfo(project.FilePath).IsVersioned())
            {
                return;
            }

            // Only last-write changes are watched, recursively; creates, deletes and renames raise
            // no event through this class.
            watcher = new FileSystemWatcher(project.ProjectDir)
            {
                NotifyFilter = NotifyFilters.LastWrite,
                IncludeSubdirectories = true,
            };
            watcher.Changed += Watcher_Changed;
            watcher.EnableRaisingEvents = true;
        }

        private void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Passes the FileSystemEventArgs on as the event args. The event is raised on the
            // watcher's thread-pool thread, so handlers that touch the UI must switch threads.
            this.RepositoryChanged?.Invoke(this, e);
        }
    }
}
