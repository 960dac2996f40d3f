/*
 * Base class for one experimental feature toggle on an options page. Init copies the stored
 * setting into the enabled field, and CollectControls binds a check box, plus an optional indented
 * label, to that field. UpdateSettings writes the field back and reports the change to analytics.
 * Subclasses decide where the setting is stored through ReadSettingEnabled and
 * WriteSettingEnabled.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.Experimental
{
    public abstract class ExperimentalOptionBase : IExperimentalOption
    {
        protected readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IAnalyticsEventManager analyticsEventManager;
        
        public abstract ExperimentalFeature ExperimentalFeature { get; }
        
        public abstract string Group { get; }
        
        public abstract string Name { get; }

        public virtual bool IsAvailable => true;

        public virtual string CheckBoxText => $"New version of the {Name} (Requires restart of Studio Pro)";
        
        public virtual Option<string> LabelText => Option.None;

        /// <summary>
        /// Holds the check box state between Init and UpdateSettings; it stays false until Init
        /// runs.
        /// </summary>
        private bool enabled;
        
        protected ExperimentalOptionBase(IModelerSettingsManager modelerSettingsManager, IAnalyticsEventManager analyticsEventManager)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.analyticsEventManager = analyticsEventManager;
        }
        
        public void Init()
        {
            enabled = ReadSettingEnabled();
        }
        
        public void CollectControls(IGroup grp)
        {
            grp.AddCheckBox(CheckBoxText)
               .Get(() => enabled)
               .Set(v => enabled = v);
            
            if (LabelText.HasValue)
            {
                grp.AddLabel(LabelText.Value).Indent(21);
            }
        }

        public void UpdateSettings()
        {
            // Nothing is written or reported when the value matches the stored one. If the stored
            // value is false and the box is ticked, true is written and one event carrying true is
            // sent; ticking and then unticking again does neither.
            if (ReadSettingEnabled() == enabled)
            {
                return;
            }

            WriteSettingEnabled(enabled);

            analyticsEventManager.SendEvent(() => new ExperimentalFeatureChangedAnalyticsEvent(ExperimentalFeature, enabled));
        }

        protected abstract bool ReadSettingEnabled();

        protected abstract void WriteSettingEnabled(bool enabled);
    }
}
