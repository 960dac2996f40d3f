/*
 * Enums for calling web services: SOAP 1.1 or 1.2, stored through ModelEnum; RPC or document
 * style; and a result kind whose zero default is Unknown.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
    [ModelEnum("WebServices", "SoapVersion")]
    public enum SoapVersion
    {
        Soap11,
        Soap12
    }

    public enum SoapStyle
    {
        Rpc,
        Document
    }

    public enum ResultKindEnum
    {
        Unknown = 0,
        Void,
        Primitive,
        Complex
    };
}
