/*
 * Holds an imported web service as a checkable document object: WSDL entries, XML schema entries
 * and services, with a root entry and root service, filled through the Add methods. Lookups go
 * from service to operation to parameter; a simple parameter is found by element path, a complex
 * one by name, and both take a header flag.
 */
using System.Web.Services.Description;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelInterface("WebServices", "WsdlDescription")]
	public interface IWsdlDescription : IDocumentObject<IDocumentObject>, ICheckable
	{
		IServiceInfo FindService(string name);

		ImportedWebServiceIdentifier ImportedWebServiceIdentifier { get; }

		Schema Schema { get; }

		ReadOnlyList<string> SchemaContents { get; }

		ReadOnlyList<IWsdlEntry> WsdlEntries { get; }

		ReadOnlyList<MxXmlSchemaEntry> SchemaEntries { get; }

		ReadOnlyList<IServiceInfo> Services { get; }

		IWsdlEntry RootWsdlEntry { get; }

		IServiceInfo RootServiceInfo { get; }

		bool IsValid { get; }

		/// <summary>
		/// Gives the root as a System.Web.Services.Description ServiceDescription.
		/// </summary>
		ServiceDescription GetRootServiceDescription();

		void AddService(IServiceInfo serviceInfo);

		void AddWsdlEntry(IWsdlEntry wsdlEntry);

		void AddSchemaEntry(MxXmlSchemaEntry schemaEntry);

		IOperationInfo FindOperation(string serviceName, string operationName);

		/// <summary>
		/// Takes no service name, unlike the two-argument overload above.
		/// </summary>
		IOperationInfo FindOperation(string operationName);

		IParameterInfo FindSimpleParameter(string serviceName, string operationName, IElementPath parameterPath, bool isHeaderParameter);

		IParameterInfo FindComplexParameter(string serviceName, string operationName, string parameterName, bool isHeaderParameter);

		bool CanImportSchema(out string errorMessage);

		string TargetNamespace { get; set; }

		bool ImportsHaveLocations { get; set; }
	}
}
