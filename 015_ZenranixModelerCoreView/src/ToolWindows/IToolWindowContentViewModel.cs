/*
 * Content view model of a tool window. It links to its tool window view model, which in turn
 * exposes ContentViewModel, and to a legacy dock control.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.DockControls;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public interface IToolWindowContentViewModel
	{
		IToolWindowViewModel ToolWindowViewModel { get; set; }

		ModelerDockControl LegacyModelerDockControl { get; set; }
	}
}
