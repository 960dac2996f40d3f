/*
 * A preferences setting that also gives an integer order index among the app selector preferences.
 */
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Setting;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.AppSelectorPreferences
{
	[RegisterAll]
	public interface IAppSelectorPreferencesVisible : IPreferencesSetting
	{
		int AppSelectorPreferencesOrderIndex { get; }
	}
}
