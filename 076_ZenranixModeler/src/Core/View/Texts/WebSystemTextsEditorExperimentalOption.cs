/*
 * Defines the experimental option for the modernized system texts editor by overriding
 * ExperimentalOptionBase. It supplies fixed texts for its group, name and checkbox, plus a longer
 * explanatory label. Its enabled state lives only in the EnableModernizedSystemTextsEditor flag of
 * the settings object reached through the inherited modelerSettingsManager. The read and write
 * overrides map straight onto that flag.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.View.Experimental;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Core.View.Texts
{
    [Service]
    public class WebSystemTextsEditorExperimentalOption : ExperimentalOptionBase
    {
        /// <summary>
        /// Both dependencies go straight to the base constructor. The settings manager is used
        /// afterwards through the inherited modelerSettingsManager member.
        /// </summary>
        public WebSystemTextsEditorExperimentalOption(
            IModelerSettingsManager modelerSettingsManager,
            IAnalyticsEventManager analyticsEventManager)
            : base(modelerSettingsManager, analyticsEventManager)
        {
        }

        public override ExperimentalFeature Feature => ExperimentalFeature.WebSystemTextsEditor;
        public override LocalizableString Group => "System texts editor";
        public override LocalizableString Name => "Modernized system texts editor";
        public override LocalizableString CheckBoxText => "Enable the modernized version of the system texts editor";
        /// <summary>
        /// Unlike the other texts, which are plain strings converted implicitly to
        /// LocalizableString, this one is passed through I18n() to produce an Option of
        /// LocalizableString.
        /// </summary>
        public override Option<LocalizableString> LabelText => "This enables the option to use the modernized version of the system texts editor. If the Maia translation feature is also enabled, it can be used from this editor as well. Note: You need to be signed in to use this feature.".I18n();
        /// <summary>
        /// Always true, so the option always reports itself as available.
        /// </summary>
        public override bool IsAvailable => true;

        protected override bool ReadSettingEnabled()
        {
            return modelerSettingsManager.Settings.EnableModernizedSystemTextsEditor;
        }

        protected override void WriteSettingEnabled(bool enabled)
        {
            modelerSettingsManager.Settings.EnableModernizedSystemTextsEditor = enabled;
        }
    }
}
