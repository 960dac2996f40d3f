using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.AppSelectorPreferences;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Workspace
{
	/// <summary>
	/// The preferences part of its setting, taken by the preferences tab that shows it; written from its callers.
	/// </summary>
	public interface IPageEditorModeSetting : IAppSelectorPreferencesVisible
	{
	}
}
