/*
 * Receives the ModelerSettings instance twice: once at Init and again when the settings are
 * updated.
 */
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface
{
	[RegisterAll]
	public interface IModelerSettingsProvider
	{
		void Init(ModelerSettings settings);
		void UpdateSettings(ModelerSettings settings);
	}
}
