/*
 * Supplies the languages part of the project settings UI, passing its injected services on to the
 * part it builds.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Settings
{
    [Service]
    internal class LanguageSettingsUIPartProvider : ProjectSettingsUIPartProviderBase
    {
        /// <summary>
        /// These services are held only so they can be passed to each LanguagesUIPart this provider
        /// creates.
        /// </summary>
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProjectManager projectManager;
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;
        private readonly IAnalyticsEventManager analyticsEventManager;

        public LanguageSettingsUIPartProvider(
            IModelerSettingsManager modelerSettingsManager,
            IProjectManager projectManager, IDialogManager dialogManager,
            IDialogs dialogs, IAnalyticsEventManager analyticsEventManager)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.projectManager = projectManager;
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
            this.analyticsEventManager = analyticsEventManager;
        }

        public override double Weight => 4;

        /// <summary>
        /// Each call builds a new part from the given settings' LanguageSettings and from the
        /// project that the project manager holds at the moment of the call.
        /// </summary>
        public override IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings)
            => new LanguagesUIPart(projectSettings.LanguageSettings, modelerSettingsManager, projectManager.Project, dialogManager, dialogs, analyticsEventManager);
    }
}
