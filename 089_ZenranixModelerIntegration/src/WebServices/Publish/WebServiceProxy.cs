/*
 * Enums for published web services: AppServiceState, registered through ModelEnum, holds Draft,
 * Consumable or Deprecated; SystemEntityType sorts file and image entities; and
 * HeaderAuthentication, fixed at 0 to 2, selects the SOAP header scheme that WsdlBuilder writes.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    [ModelEnum("WebServices", "AppServiceState")]
    public enum AppServiceState
    {
        Draft,
        Consumable,
        Deprecated
    }

    public enum SystemEntityType
    {
        None,
        FileDocument,
        DerivedFromFileDocument,
        Image,
        DerivedFromImage
    }

    public enum HeaderAuthentication {
        [System.ComponentModel.Description("No authentication")]
        None = 0,
        [System.ComponentModel.Description("Username and password")]
        UsernamePassword = 1,
        [System.ComponentModel.Description("Custom authentication")]
        Custom = 2,
    }
}
