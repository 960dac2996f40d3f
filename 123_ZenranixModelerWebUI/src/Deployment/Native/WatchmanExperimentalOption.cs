/*
 * Defines one experimental toggle in the "Native mobile" group and ties it to the EnableWatchman
 * flag of the modeler settings. The base class receives the settings and analytics managers and
 * uses the overridden read and write hooks to load and store the checkbox state.
 */
using Zenranix.Modeler.Analytics.Events;
using ExperimentalFeature = Zenranix.Modeler.Analytics.ExperimentalFeature;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Core.View.Experimental;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
	[Service]
	public class WatchmanExperimentalOption : ExperimentalOptionBase
	{
		public WatchmanExperimentalOption(IModelerSettingsManager modelerSettingsManager, IAnalyticsEventManager analyticsEventManager) : base(modelerSettingsManager, analyticsEventManager)
		{
		}

		public override string Group => "Native mobile";
		public override string Name => "Faster native deployment";
		public override string CheckBoxText => "Faster local deployment of native mobile apps.";
		public override ExperimentalFeature ExperimentalFeature => ExperimentalFeature.Watchman;

		protected override bool ReadSettingEnabled()
		{
			return this.modelerSettingsManager.Settings.EnableWatchman;
		}

		/// <summary>
		/// The value goes straight into the shared settings object, and nothing here saves it.
		/// </summary>
		protected override void WriteSettingEnabled(bool enabled)
		{
			this.modelerSettingsManager.Settings.EnableWatchman = enabled;
		}
	}
}
