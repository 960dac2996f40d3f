/*
 * Adds an entry to the experimental features list for the fine-grained conflict resolution merge
 * algorithm. The base class receives the settings manager and analytics manager. This class
 * supplies the texts and connects the checkbox to the EnableFineGrainedConflictResolution setting.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.View.Experimental;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.View
{
    [Service]
    public class NewMergeAlgorithmExperimentalOption : ExperimentalOptionBase
    {
        public NewMergeAlgorithmExperimentalOption(
            IModelerSettingsManager modelerSettingsManager,
            IAnalyticsEventManager analyticsEventManager
            )
            : base(modelerSettingsManager, analyticsEventManager)
        {
        }

        public override string Name => "New merge algorithm";
        public override string CheckBoxText => "New merge algorithm with fine-grained conflict resolution (Requires restart of Studio Pro)";
        /// <summary>
        /// The string converts to Option&lt;string&gt;, giving a warning label shown under the
        /// option.
        /// </summary>
        public override Option<string> LabelText => "Only switch between the old and new merge algorithm in a clean state, i.e. no outstanding changes.";
        public override ExperimentalFeature ExperimentalFeature => ExperimentalFeature.NewMergeAlgorithm;
        public override string Group { get; } = "Version Control";

        /// <summary>
        /// The checkbox state is read from, and written to, the same settings flag, with no cached
        /// copy kept here.
        /// </summary>
        protected override bool ReadSettingEnabled()
            => modelerSettingsManager.Settings.EnableFineGrainedConflictResolution;

        protected override void WriteSettingEnabled(bool enabled)
            => modelerSettingsManager.Settings.EnableFineGrainedConflictResolution = enabled;
    }
}
