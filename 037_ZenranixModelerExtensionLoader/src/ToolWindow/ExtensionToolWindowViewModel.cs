/*
 * Forwards an extension tool window's title and badge to the host's tool window on every property
 * change of the extension's view model.
 */
using Eto.Forms;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Extension.Interactive.ToolWindow;
using ToolWindowViewModel = Zenranix.Modeler.Extension.Interactive.ToolWindow.ToolWindowViewModel;

namespace Zenranix.Modeler.Extension.Loader.ToolWindow
{
    public class ExtensionToolWindowViewModel : ToolWindowContentViewModelBase
    {
        public ExtensionToolWindowViewModel(ToolWindowViewModel viewModel)
        {
            viewModel.PropertyChanged += (_, __) =>
            {
                this.UpdateBadgeAndTitle(viewModel);
            };
        }

        private void UpdateBadgeAndTitle(ToolWindowViewModel viewModel)
        {
            // The title is skipped while ToolWindowViewModel is null, but the badge is updated
            // either way.
            if (this.ToolWindowViewModel != null)
            {
                this.ToolWindowViewModel.Title = viewModel.Title;
            }
            // A High priority badge is shown with High severity, any other with Normal.
            this.UpdateBadge(viewModel.IsBadgeVisible, viewModel.BadgeValue, viewModel.BadgePriority == ToolWindowBadgePriority.High ? ToolWindowBadgeSeverity.High : ToolWindowBadgeSeverity.Normal);
        }
    }
}
