/*
 * Menu actions that open web services documentation and the Data Hub service drop-down.
 */
namespace Zenranix.Modeler.Integration.View.Menu
{
    public interface IDevIntegrationMenuProvider
    {
        void OpenWebServicesDocumentation();

        void OpenDataHubServiceDropDown();
    }
}
