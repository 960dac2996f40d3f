/*
 * Base for a settings page assembled from the individual settings a subclass supplies. Init takes
 * a snapshot of those settings and initialises each one. The tab-control and update methods then
 * walk the same snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Setting
{
	public abstract class SettingsFormPartBase : IModelerSettingsTabPageContentProvider, IModelerSettingsProvider
	{
		protected SettingsFormPartBase()
		{
		}

		protected abstract IEnumerable<IPreferencesSetting> GetSettings();

		private List<IPreferencesSetting> VersionControlSettingsList { get; set; }

		/// <summary>
		/// Init must run first: until then the list is null, and the other two methods would fail
		/// on it. Calling Init again re-queries GetSettings and replaces the snapshot.
		/// </summary>
		public void Init(ModelerSettings settings)
		{
			VersionControlSettingsList = GetSettings().ToList();

			foreach (IPreferencesSetting versionControlSettings in VersionControlSettingsList)
			{
				versionControlSettings.Init(settings);
			}
		}

		public void CollectTabControls(IGroup tabPage)
		{
			foreach (IPreferencesSetting versionControlSettings in VersionControlSettingsList)
			{
				versionControlSettings.CollectControls(tabPage);
			}
		}

		public void UpdateSettings(ModelerSettings settings)
		{
			foreach (IPreferencesSetting versionControlSettings in VersionControlSettingsList)
			{
				versionControlSettings.UpdateSettings(settings);
			}
		}
	}
}
