/*
 * Toolbar panel wrapping an ImageView whose image and visibility follow an IconViewModel.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;

namespace Zenranix.Modeler.Controls.ToolBar.Controls;

internal class Icon : Panel
{
    public Icon(IconViewModel viewModel)
    {
        var imageView = new ImageView
        {
            DataContext = viewModel
        };

        // Bindings sit on the inner ImageView, because only it receives the view model as its data
        // context.
        imageView.BindDataContext<ImageView, IconViewModel, bool>(c => c.Visible, vm => vm.Visible);
        imageView.BindDataContext<ImageView, IconViewModel, Eto.Drawing.Image>(b => b.Image, vm => vm.Icon);

        this.Content = imageView;
        this.Style = "ToolBarIconStyle";
    }
}
