/*
 * Exposes the new toolbox as an experimental option in the "Panes" group. Its on/off state is read
 * from and written to the EnableNewToolbox setting through the settings manager held by the base
 * class.
 */
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.View.Experimental;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Core.View.ToolWindows {
	[Service]
	internal class ToolboxExperimentalOption : ExperimentalOptionBase {
		public override string Group => "Panes";

		public override string Name => "Toolbox";

		public override ExperimentalFeature ExperimentalFeature => ExperimentalFeature.Toolbox;

		/// <summary>
		/// The analytics event manager is only passed on to the base class.
		/// </summary>
		public ToolboxExperimentalOption(IModelerSettingsManager modelerSettingsManager, IAnalyticsEventManager analyticsEventManager)
		: base(modelerSettingsManager, analyticsEventManager) { }

		/// <summary>
		/// The live settings object is read on every call, so a change made elsewhere shows up on
		/// the next read.
		/// </summary>
		protected override bool ReadSettingEnabled() =>
			modelerSettingsManager.Settings.EnableNewToolbox;

		protected override void WriteSettingEnabled(bool enabled) =>
			modelerSettingsManager.Settings.EnableNewToolbox = enabled;
	}
}
