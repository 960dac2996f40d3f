// The message contracts of the create-new-app flow service that CreateNewAppFlowAppServicePortType names.
// The service itself is an outside server and no code sends these messages, so they carry no members.
namespace Zenranix.Modeler.AppStoreConnector.AppTemplateService
{
    public class GetCreateNewAppContentsRequest
    {
    }

    public class GetCreateNewAppContentsResponse
    {
    }
}
