using System.Linq;
using System.Web.Services.Description;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The namespaces an operation's SOAP bindings declare (the namespace attribute of soap:header
    /// and soap:body), which OperationInfoBuilder puts on the wrapper elements in rpc style. As in
    /// OperationInfoBuilder, a later binding of the same kind replaces an earlier one; with no such
    /// binding the namespace is null.
    /// </summary>
    internal static class OperationBindingExtensions
    {
        public static string FindRequestHeaderNamespace(this OperationBinding operationBinding)
        {
            return operationBinding.Input?.Extensions.OfType<SoapHeaderBinding>().LastOrDefault()?.Namespace;
        }

        public static string FindRequestBodyNamespace(this OperationBinding operationBinding)
        {
            return operationBinding.Input?.Extensions.OfType<SoapBodyBinding>().LastOrDefault()?.Namespace;
        }

        public static string FindReturnTypeNamespace(this OperationBinding operationBinding)
        {
            return operationBinding.Output?.Extensions.OfType<SoapBodyBinding>().LastOrDefault()?.Namespace;
        }
    }
}
