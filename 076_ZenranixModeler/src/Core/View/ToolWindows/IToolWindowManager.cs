/*
 * Manages tool windows by string id. It adds, removes, hides, activates and looks them up, returns
 * the active one, and resolves content view models by type. It can also forward a typed character
 * to the properties control asynchronously.
 */
using System.Threading.Tasks;
using Eto.Drawing;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public interface IToolWindowManager
	{
		TToolWindowContentViewModel GetToolWindowViewModel<TToolWindowContentViewModel>();
		IToolWindowViewModel GetToolWindow(string id);
		IToolWindowViewModel GetActiveToolWindow();
		void ActivateToolWindow(string id);
		void HideAllToolWindows();
		void AddToolWindow(IDockableWindowContent view, IToolWindowContentViewModel viewModel, string id, LocalizableString title, DockPosition dockPosition, int tabIndex, Size size, Point location, bool isVisible, bool isSelected, bool isFloating, bool defaultIsVisible);
		void HideToolWindow(string id);
		void RemoveToolWindow(string id);
		bool ToolWindowExists(string id);

		Task SendKeyToPropertiesControlAsync(char character);
	}
}
