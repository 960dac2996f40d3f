/*
 * Abstract base for tab view models that adds only a protected constructor to
 * DockableWindowViewModel.
 */
using Eto.Drawing;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    public abstract class TabViewModel : DockableWindowViewModel
    {
        protected TabViewModel()
        {
        }
    }
}
