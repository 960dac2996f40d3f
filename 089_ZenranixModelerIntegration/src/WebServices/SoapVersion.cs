/*
 * SOAP 1.1 or 1.2, registered as a model enum for web services.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices
{
    [ModelEnum("WebServices", "SoapVersion")]
    public enum SoapVersion
    {
        Soap11,
        Soap12
    }
}
