/*
 * Defines the "Changes pane" experimental option in the "Panes" group. The base class reaches the
 * stored on/off state only through the two overrides, which read and write the
 * EnableNewChangesDock flag in the modeler settings.
 */
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.Experimental;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status
{
    [Service]
    class DiffingAndMergingExperimentalOption : ExperimentalOptionBase
    {
        public DiffingAndMergingExperimentalOption(IModelerSettingsManager modelerSettingsManager,
                                                   IAnalyticsEventManager analyticsEventManager)
            : base(modelerSettingsManager, analyticsEventManager)
        {
        }

        public override string Name => "Changes pane";
        public override ExperimentalFeature ExperimentalFeature => ExperimentalFeature.ChangesPane;
        public override string Group { get; } = "Panes";

        /// <summary>
        /// Both overrides go through the same Settings object, so a value written here is what the
        /// next read returns.
        /// </summary>
        protected override bool ReadSettingEnabled()
        {
            return this.modelerSettingsManager.Settings.EnableNewChangesDock;
        }

        protected override void WriteSettingEnabled(bool enabled)
        {
            modelerSettingsManager.Settings.EnableNewChangesDock = enabled;
        }
    }
}
