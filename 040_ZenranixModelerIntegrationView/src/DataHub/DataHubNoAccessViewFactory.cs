/*
 * Creates the no-access view for a given view model; it registers as a service.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    [Service]
    class DataHubNoAccessViewFactory : IDataHubNoAccessViewFactory
    {
        public DataHubNoAccessView Create(DataHubNoAccessViewModel viewModel)
        {
            return new DataHubNoAccessView(viewModel);
        }
    }
}
