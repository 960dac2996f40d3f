using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Setting
{
	/// <summary>
	/// Init runs first, then CollectControls, and UpdateSettings only when the user saves.
	/// </summary>
	[RegisterAll]
	public interface IPreferencesSetting
	{
		/// <summary>
		/// The init method retrieves the value of the setting from the managed store.
		/// </summary>
		/// <param name="settings">The model setting instance in which the value is stored.</param>
		void Init(ModelerSettings settings);

		/// <summary>
		/// Adds the appropriate UI controls to the collection page modeler-settings-tabs.
		/// </summary>
		/// <param name="group">The page to which to add controls.</param>
		void CollectControls(IGroup group);

		/// <summary>
		/// Store the settings in the managed store.
		/// </summary>
		/// <param name="settings">The model setting instance in which the value is stored.</param>
		void UpdateSettings(ModelerSettings settings);
	}
}
