/*
 * Defines the experimental option for the modernized errors pane by overriding
 * ExperimentalOptionBase. Fixed texts give its group, name and checkbox label. Its enabled state
 * is read from and written to the EnableWebErrorsPane flag on the settings object, which is
 * reached through the inherited modelerSettingsManager. The class stores no state of its own.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.View.Experimental;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Core.View.Texts
{
    [Service]
    public class WebErrorsPaneExperimentalOption : ExperimentalOptionBase
    {
        public WebErrorsPaneExperimentalOption(
            IModelerSettingsManager modelerSettingsManager, 
            IAnalyticsEventManager analyticsEventManager) 
            : base(modelerSettingsManager, analyticsEventManager)
        {
        }

        public override ExperimentalFeature Feature => ExperimentalFeature.WebHtmlErrorsPane;
        public override LocalizableString Group => "Errors pane";
        public override LocalizableString Name => "Enable the modernized version of the errors pane (experimental);";
        public override LocalizableString CheckBoxText => "Enable the modernized version of the errors pane (experimental). Requires restart of Studio Pro.";
        /// <summary>
        /// Always returns true, so the option reports itself as available in every case.
        /// </summary>
        public override bool IsAvailable => true;

        /// <summary>
        /// Reads the current settings on each call rather than keeping a copy.
        /// </summary>
        protected override bool ReadSettingEnabled()
        {
            return modelerSettingsManager.Settings.EnableWebErrorsPane;
        }

        protected override void WriteSettingEnabled(bool enabled)
        {
            modelerSettingsManager.Settings.EnableWebErrorsPane = enabled;
        }
    }
}
