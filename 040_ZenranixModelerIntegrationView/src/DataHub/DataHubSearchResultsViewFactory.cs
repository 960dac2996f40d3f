/*
 * Builds search results views from a view model plus the injected drag-drop handler. A single
 * handler instance is shared by every view this factory creates.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    [Service]
    class DataHubSearchResultsViewFactory : IDataHubSearchResultsViewFactory
    {
        private readonly IDataHubDragDropHandler dragDropHandler;

        public DataHubSearchResultsViewFactory(IDataHubDragDropHandler dragDropHandler)
        {
            this.dragDropHandler = dragDropHandler;
        }

        public IDataHubSearchResultsView Create(DataHubSearchResultsViewModel dataHubSearchResultsViewModel)
        {
            return new DataHubSearchResultsView(dataHubSearchResultsViewModel, dragDropHandler);
        }
    }
}
