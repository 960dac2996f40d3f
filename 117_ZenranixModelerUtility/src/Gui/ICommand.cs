/*
 * Adds RaiseCanExecuteChanged to the WPF ICommand, whose CanExecuteChanged event makes bound
 * controls query CanExecute again.
 */
using System.Windows.Input;

namespace Zenranix.Modeler.Utility.Gui {
    public interface ICommand : System.Windows.Input.ICommand {
        void RaiseCanExecuteChanged();
    }
}
