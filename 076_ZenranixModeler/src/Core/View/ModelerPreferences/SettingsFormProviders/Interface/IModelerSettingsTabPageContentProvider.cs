/*
 * A settings provider that adds its controls into a group for a tab page.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface
{
	[RegisterAll]
	public interface IModelerSettingsTabPageContentProvider : IModelerSettingsProvider
	{
		void CollectTabControls(IGroup tabGroup);
	}
}
