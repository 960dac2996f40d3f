/*
 * Backs the view-app control with an enabled flag, a settable command and icon, an observable
 * collection of project-enabled menu items, and a command that toggles that menu.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Eto.Drawing;
using Zenranix.Modeler.Core.View.Menus;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    public interface IViewAppViewModel
    {
        bool IsEnabled { get; set; }

        ICommand Command { get; set; }
        Image Icon { get; set; }

        ObservableCollection<ProjectEnabledMenuItemViewModel> MenuItems { get; }

        MxDockCommand<object> ToggleViewAppMenuCommand { get; }
    }
}
