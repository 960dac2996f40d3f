/*
 * A dockable window view model that is told when its tab has closed.
 */
namespace Zenranix.Modeler.Core.View.MainWindow
{
	public interface ITabViewModel : IDockableWindowViewModel
	{
		void OnClosed();
	}
}
