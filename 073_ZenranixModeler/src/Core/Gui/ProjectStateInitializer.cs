/*
 * Runs the follow-up work after a project loads. First it clears the status text, adds the project
 * path to the recent-project list and saves the settings. In the legacy UI it then asks the merge
 * UI to check the project file, and it closes the project when that check returns false.
 * Otherwise, and always outside the legacy UI, it raises the opened event on the project manager,
 * then notifies plugins, then restores the docked panel session.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using IProject = Zenranix.Modeler.Core.IProject;

namespace Zenranix.Modeler.Core.Gui
{
    [Service]
    public class ProjectStateInitializer : IProjectStateInitializer
    {
        private readonly IApplicationManager applicationManager;
        private readonly Main.IModelerSettingsManager modelerSettingsManager;
        private readonly IProjectFileMergerUI projectFileMergerUI;
        private readonly IProjectCloser projectCloser;
        private readonly IProjectManager projectManager;
        private readonly IDockControlManager dockControlManager;
        private readonly ICrossPlatformYesNo crossPlatformYesNo;
        private readonly IPluginManager pluginManager;

        public ProjectStateInitializer(IApplicationManager applicationManager, Main.IModelerSettingsManager modelerSettingsManager, IProjectFileMergerUI projectFileMergerUI, IProjectCloser projectCloser, IProjectManager projectManager, IDockControlManager dockControlManager, ICrossPlatformYesNo crossPlatformYesNo,
            IPluginManager pluginManager)
        {
            this.applicationManager = applicationManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.projectFileMergerUI = projectFileMergerUI;
            this.projectCloser = projectCloser;
            this.projectManager = projectManager;
            this.dockControlManager = dockControlManager;
            this.crossPlatformYesNo = crossPlatformYesNo;
            this.pluginManager = pluginManager;
        }

        public void OnProjectLoaded(IProject project, bool isNewProject)
        {
            this.applicationManager.StatusText = "";

            this.modelerSettingsManager.Settings.AddRecentProject(project.FilePath);
            // Settings are saved before the check, so a project that gets closed below still stays
            // in the recent list.
            this.modelerSettingsManager.SaveSettings();

            // Because of short-circuit evaluation, the conflict check is never called outside the
            // legacy UI.
            if ( crossPlatformYesNo.IsLegacyUI  && !this.projectFileMergerUI.CheckProjectFileConflicted(project))
            {
                this.projectCloser.CloseProject(false);
            }
            else
            {
                this.projectManager.RaiseProjectOpened(isNewProject);
                this.pluginManager.HandleProjectOpened(project);
                this.dockControlManager.RestoreSession(project);
            }
        }
    }
}
