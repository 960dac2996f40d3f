/*
 * Creates the form part that edits a navigation profile within a navigation editor.
 */
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Navigation
{
	[RegisterAll]
	public interface INavigationProfileFormPartFactory
	{
		NavigationProfileFormPart CreateFormPart(NavigationProfileBase profile, NavigationEditor editor);
	}
}
