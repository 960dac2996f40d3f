/*
 * Builds the project view control from a DataHubProjectViewModel instance.
 */
namespace Zenranix.Modeler.Integration.View.DataHub
{
    public interface IDataHubProjectViewFactory
    {
        IDataHubProjectView Create(DataHubProjectViewModel viewModel);
    }
}
