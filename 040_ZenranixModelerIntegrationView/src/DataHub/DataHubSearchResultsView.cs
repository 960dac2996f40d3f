/*
 * Wraps a service list box that shows Data Hub search results. The list box fills the panel, and
 * UpdateServices forwards to it. The view model is also set as the data context.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    class DataHubSearchResultsView : Panel, IDataHubSearchResultsView
    {
        private readonly DataHubServiceListBox serviceListBox;
        
        public DataHubSearchResultsView(DataHubSearchResultsViewModel viewModel, IDataHubDragDropHandler dragDropHandler)
        {
            this.serviceListBox = new DataHubServiceListBox(viewModel, dragDropHandler);
            this.Content = this.serviceListBox;
            this.DataContext = viewModel;
        }

        public void UpdateServices() => this.serviceListBox.UpdateServices();

        public Eto.Forms.Control GetControl() => this;
    }
}
