/*
 * Named document for an imported web service. It keeps the WSDL description, the WSDL URL and the
 * MTOM flag, and it finds operations and parameters inside that description by name or element
 * path.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    public interface IImportedWebService
        : INamedDocument
    {
        bool IsValid { get; }
        ImportedWebServiceIdentifier Identifier { get; }

        /// <summary>
        /// Two overloads are declared: this one narrows the search by service name, and the next
        /// one takes only the operation name.
        /// </summary>
        IOperationInfo FindOperation(string serviceName, string operationName);
        IOperationInfo FindOperation(string operationName);
        IParameterInfo FindSimpleParameter(string serviceName, string operationName, IElementPath parameterPath, bool isHeaderParameter);
        IParameterInfo FindComplexParameter(string serviceName, string operationName, string parameterName, bool isHeaderParameter);

        IWsdlDescription WsdlDescription { get; set; }
        string WsdlUrl { get; set; }
        bool UseMtom { get; set; }
    }
}
