/*
 * Shows the control built by the view model's current provider for its current data. That control
 * is replaced whenever a PropertyChanged event for ProviderData arrives.
 */
using System.ComponentModel;
using Eto.Forms;
using Zenranix.Modeler.Controls;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    /// <summary>
    /// Connector tool window
    /// </summary>
    public class Connector : ToolWindowControl
    {
        private readonly ConnectorViewModel viewModel;

        public Connector(ConnectorViewModel viewModel)
        {
            this.viewModel = viewModel;

            this.viewModel.PropertyChanged += ViewModelPropertyChanged;

            // Initial content is set only if a provider is already chosen; otherwise the window
            // stays empty until the first change notification.
            var (provider, data) = this.viewModel.ProviderData;
            if (provider != null)
            {
                this.Content = provider.GetContent(data);
            }
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ConnectorViewModel.ProviderData))
            {
                var (provider, data) = this.viewModel.ProviderData;

                this.Content = provider.GetContent(data);
            }
        }
    }
}
