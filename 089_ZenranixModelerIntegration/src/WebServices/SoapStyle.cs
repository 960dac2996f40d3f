/*
 * The two SOAP binding styles: RPC and document.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices
{
    public enum SoapStyle
    {
        Rpc,
        Document
    }
}
