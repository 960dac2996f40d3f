/*
 * Container whose navigation contents can be rebuilt on request.
 */
namespace Zenranix.Modeler.WebUI.Menus
{
	public interface INavigationControlContainer
	{
		void RebuildContents();
	}
}
