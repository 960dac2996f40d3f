/*
 * Tracks which run configuration of the currently open project is active and tells listeners
 * whenever the configuration set or the choice may have changed. Project open, close, structure
 * and settings-document events from the project manager refresh a cached choice and then raise
 * ConfigurationsUpdated. The active choice is stored per project file path in the modeler settings
 * as the configuration ID string, so reopening a project restores it. Reads fall back to the
 * project's default configuration when nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.Settings
{
    [Service]
    internal class LocalRunConfigurationsManager : ILocalRunConfigurationsManager
    {
        private readonly IProjectManager projectManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        /// <summary>
        /// Cached choice: null after a project closes, or when the project has no configurations at
        /// all.
        /// </summary>
        private IConfiguration activeConfiguration;

        public LocalRunConfigurationsManager(IProjectManager projectManager, IModelerSettingsManager modelerSettingsManager)
        {
            this.projectManager = projectManager;
            this.modelerSettingsManager = modelerSettingsManager;
            projectManager.ProjectOpened += ProjectManager_OnProjectOpened;
            projectManager.ProjectClosed += ProjectManager_OnProjectClosed;
            projectManager.ProjectStructureChanged += RaiseConfigurationsUpdated;
            // Only changes to the project settings document are handled. A configuration different
            // from the cached one replaces it, while a null lookup result keeps the previous
            // choice. Listeners are notified in either case.
            projectManager.ProjectDocumentContentsChanged += args =>
            {
                if (!(args.Document is IProjectSettings))
                    return;
                var activeC = GetActiveConfiguration(projectManager.Project);
                if (activeC != null && activeConfiguration != activeC)
                    activeConfiguration = activeC;
                RaiseConfigurationsUpdated();
            };
        }

        private void ProjectManager_OnProjectOpened(IProject project, bool isNewProject)
        {
            // Restores the choice saved for this project's file path, or falls back to its first
            // configuration.
            activeConfiguration = GetActiveConfiguration(project);
            RaiseConfigurationsUpdated();
        }

        private void ProjectManager_OnProjectClosed(IProject project, bool applicationIsClosing)
        {
            // Cleared so the getter stops returning a configuration that belongs to the closed
            // project.
            activeConfiguration = null;
            RaiseConfigurationsUpdated();
        }

        private void RaiseConfigurationsUpdated()
        {
            ConfigurationsUpdated?.Invoke();
        }

        public event Action ConfigurationsUpdated;

        public IEnumerable<IConfiguration> Configurations
        {
            get { return GetConfigurations(projectManager.Project, true); }
        }

        public IConfiguration ActiveConfiguration
        {
            get { return activeConfiguration ?? Configuration.GetDefaultConfiguration(projectManager.Project); }
            // The value is cached even when no project is open but persisted only with a project,
            // and it must then be non-null because its ID is read. A structure change is then
            // signalled on the project.
            set
            {
                activeConfiguration = value;
                var project = projectManager.Project;
                if (project == null)
                    return;
                modelerSettingsManager.Settings.SetActiveConfigurationID(project.FilePath, activeConfiguration.ID.ToString());
                project.RaiseStructureChanged();
            }
        }

        /// <summary>
        /// Yields an empty sequence instead of null when no project is open. The public list uses
        /// the sorted order, while the active-choice lookup uses the unsorted one.
        /// </summary>
        private static IEnumerable<IConfiguration> GetConfigurations(IProject project, bool sorted = false)
        {
            return (!sorted
                ? project?.Settings.ConfigurationSettings.Configurations
                : project?.Settings.ConfigurationSettings.ConfigurationsSorted)
                ?? Enumerable.Empty<IConfiguration>();
        }

        /// <summary>
        /// Requires a non-null project because its FilePath is read. Example: with stored ID "7"
        /// and configurations 1 and 2, no ID matches, so configuration 1 is returned; with no
        /// configurations the result is null.
        /// </summary>
        private IConfiguration GetActiveConfiguration(IProject project)
        {
            var activeConfigurationId = modelerSettingsManager.Settings.GetActiveConfigurationID(project.FilePath);
            var configurations = GetConfigurations(project).ToList();
            return configurations.FirstOrDefault(c => c.ID.ToString() == activeConfigurationId) ?? configurations.FirstOrDefault();
        }
    }
}
