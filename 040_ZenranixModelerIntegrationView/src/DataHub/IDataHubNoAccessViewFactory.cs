/*
 * Creates the Data Hub no-access view from its view model.
 */
namespace Zenranix.Modeler.Integration.View.DataHub
{
    public interface IDataHubNoAccessViewFactory
    {
        DataHubNoAccessView Create(DataHubNoAccessViewModel viewModel);
    }
}
