/*
 * Builds the search-results view control from its DataHubSearchResultsViewModel.
 */
namespace Zenranix.Modeler.Integration.View.DataHub
{
    public interface IDataHubSearchResultsViewFactory
    {
        IDataHubSearchResultsView Create(DataHubSearchResultsViewModel dataHubSearchResultsViewModel);
    }
}
