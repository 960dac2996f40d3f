using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Setting;

namespace Zenranix.Modeler.Core.View.MainWindow.NavigationHistory
{
	/// <summary>
	/// The preferences part of its setting, taken by the preferences tab that shows it; written from its callers.
	/// </summary>
	public interface IHistoryNavigationSetting : IPreferencesSetting
	{
	}
}
