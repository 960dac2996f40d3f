/*
 * Contract for a view model that supplies dockable content for a tool window.
 */
namespace Zenranix.Modeler.Core.Gui
{
	public interface IToolWindowContentViewModel
	{
		IDockableWindowContent Content
		{
			get;
		}
	}
}
