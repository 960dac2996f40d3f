/*
 * Logs a project's database format, read from its metadata, whenever a subscribed project manager
 * opens a project or reports a file change. StartLogging and StopLogging attach and detach the two
 * handlers, and both handlers end in LogDatabaseVersion. LogOnProjectOpened does the same logging
 * for a path given directly.
 */
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Core {
    [Service]
    internal class ProjectLogHelper : IProjectLogHelper {
        private readonly IMetadataRetriever metadataRetriever;
        private readonly ILogger logger;

        public ProjectLogHelper(IMetadataRetriever metadataRetriever, ILogManager logManager) {
            this.metadataRetriever = metadataRetriever;
            this.logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Each call adds the handlers again, so calling this twice without StopLogging logs every
        /// event twice; StopLogging must receive the same manager.
        /// </summary>
        public void StartLogging(IProjectManager projectManager) {
            projectManager.ProjectOpened += ProjectManager_OnProjectOpened;
            projectManager.ProjectFileChanged += ProjectManager_OnProjectFileChanged;
        }

        public void StopLogging(IProjectManager projectManager) {
            projectManager.ProjectOpened -= ProjectManager_OnProjectOpened;
            projectManager.ProjectFileChanged -= ProjectManager_OnProjectFileChanged;
        }

        public void LogOnProjectOpened(string projectFilePath) {
            LogDatabaseVersion(projectFilePath);
        }

        private void LogDatabaseVersion(string projectFilePath) {
            // Null, empty or whitespace paths are skipped without reading metadata or logging
            // anything.
            if (string.IsNullOrWhiteSpace(projectFilePath)) return;

            var result = metadataRetriever.RetrieveMetadata(projectFilePath);
            // A failed retrieval is logged as an error with its exception, and no format line is
            // written.
            if (result.Failed) {
                logger.Log(LogLevel.Error, "Cannot retrive the project metadata", result.Exception);
                return;
            }

            logger.Log(LogLevel.Info, $"The project database format is {result.Value.DatabaseFormat}");
        }

        private void ProjectManager_OnProjectOpened(IProject project, bool isNewProject) {
            if (project == null) return;
            LogOnProjectOpened(project.FilePath);
        }

        private void ProjectManager_OnProjectFileChanged(object sender, ProjectFileChangedEventArgs e)
        {
            // Uses the sender rather than a stored manager, so nothing is logged when the sender
            // isn't an IProjectManager or its Project is null.
            if (sender is IProjectManager projectManager)
            {
                var project = projectManager.Project;
                if (project != null)
                {
                    LogDatabaseVersion(project.FilePath);
                }
            }
        }
    }
}
