/*
 * A settings provider that adds its controls to a tab control spec and carries a float weight.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface
{
	[RegisterAll]
	public interface IModelerSettingsFormTabPageProvider : IModelerSettingsProvider
	{
		void CollectControls(TabControlSpec tabGroup);

		float Weight { get; }
	}
}
