/*
 * Keeps the Go To dialog's filter preferences and its last search text alive between openings of
 * the dialog. The preferences are loaded from the modeler settings when the manager is
 * constructed. When a project closes, the cached search text is cleared and the preferences are
 * written back to the settings.
 */
namespace Zenranix.Modeler.Core.View.Find
{
    using Zenranix.Modeler.Core.Find;
    using Zenranix.Modeler.Internationalization;
    using Zenranix.Modeler.Main;
    using Zenranix.Modeler.Utility;

    [Service]
    internal class GoToDialogStateManager : IGoToDialogStateManager
    {
        private readonly IModelerSettingsManager modelerSettingsManager;


        public GoToDialogFilterPreferences FilterPreferences { get; }

        public string? CachedSearchText { get; set; } = null;

        public GoToDialogStateManager(IModelerSettingsManager modelerSettingsManager, IProjectManager projectManager)
        {
            this.modelerSettingsManager = modelerSettingsManager;

            this.FilterPreferences = new GoToDialogFilterPreferences();
            this.InitFilterPreferences();

            projectManager.ProjectClosed += this.OnProjectClosed;
        }

        private void InitFilterPreferences()
        {
            this.FilterPreferences.Init(this.modelerSettingsManager.Settings.GoToDialogFilterPreferences);
        }

        private void OnProjectClosed(IProject project, bool a)
        {
            this.CachedSearchText = null;

            // Stores the same preference instance that the dialog's filter toggles change in
            // place.
            this.modelerSettingsManager.Settings.GoToDialogFilterPreferences = this.FilterPreferences;
        }
    }
}
