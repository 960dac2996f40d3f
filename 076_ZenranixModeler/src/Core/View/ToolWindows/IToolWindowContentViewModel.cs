/*
 * A content view model that holds a settable reference to its tool window.
 */
namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public interface IToolWindowContentViewModel
	{
		IToolWindowViewModel ToolWindowViewModel { get; set; }
	}
}
