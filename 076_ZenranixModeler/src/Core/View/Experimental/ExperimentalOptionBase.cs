/*
 * Base for an experimental feature toggle shown as a checkbox in the settings form. Init loads the
 * stored value into the in-memory enabled flag, and the checkbox edits only that flag.
 * UpdateSettings writes the flag back and sends an ExperimentalFeatureChangedAnalyticsEvent, but
 * only when the flag differs from the stored setting. Subclasses supply the feature, labels and
 * how the setting is read and written.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Core.View.Experimental
{
    public abstract class ExperimentalOptionBase : IExperimentalOption, IExperimentalSetting
    {
        protected readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IAnalyticsEventManager analyticsEventManager;

        /// <summary>
        /// Pending checkbox state; it can differ from the stored setting until UpdateSettings runs.
        /// </summary>
        private bool enabled;

        public abstract ExperimentalFeature Feature { get; }

        public abstract LocalizableString Group { get; }

        public abstract LocalizableString Name { get; }

        protected abstract bool ReadSettingEnabled();

        protected abstract void WriteSettingEnabled(bool enabled);

        public virtual LocalizableString CheckBoxText => Localizations.I18n(
             "New version of the {0} (Requires restart of Studio Pro)", Name);

        public virtual Option<LocalizableString> LabelText => Option.None;

        public virtual bool IsAvailable => true;

        protected ExperimentalOptionBase(IModelerSettingsManager modelerSettingsManager, IAnalyticsEventManager analyticsEventManager)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.analyticsEventManager = analyticsEventManager;
        }

        /// <summary>
        /// Must run before CollectControls, or the checkbox starts unchecked regardless of the
        /// stored setting.
        /// </summary>
        public void Init()
        {
            enabled = ReadSettingEnabled();
        }

        public virtual void CollectControls(IGroup grp)
        {
            grp.AddCheckBox(CheckBoxText)
                .Get(() => enabled)
                .Set(v => enabled = v);

            if (LabelText.HasValue)
            {
                // The optional label is indented by 21 so it sits under the checkbox text.
                grp.AddLabel(LabelText.Value, false).Indent(21);
            }
        }

        public void UpdateSettings()
        {
            // An unchanged value writes nothing and sends no analytics event.
            if (ReadSettingEnabled() == enabled)
            {
                return;
            }

            WriteSettingEnabled(enabled);

            analyticsEventManager.SendEvent(() => new ExperimentalFeatureChangedAnalyticsEvent(Feature, enabled));
        }

        /// <summary>
        /// Reads the stored setting, not the pending checkbox state.
        /// </summary>
        public bool GetValue() => ReadSettingEnabled();
    }
}
