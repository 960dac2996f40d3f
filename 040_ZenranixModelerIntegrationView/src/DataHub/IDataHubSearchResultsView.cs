/*
 * A Data Hub search-results control exposing a single UpdateServices operation.
 */
using Zenranix.Modeler.Controls;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    public interface IDataHubSearchResultsView: IControl
    {
        void UpdateServices();
    }
}
