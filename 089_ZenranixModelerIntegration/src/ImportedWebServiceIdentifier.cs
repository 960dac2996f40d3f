/*
 * Identifies a consumed web service document by its module and name; both are passed straight to
 * NamedDocumentIdentifier, and this class adds no behaviour of its own.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[UIName("Consumed web service")]
	public class ImportedWebServiceIdentifier : NamedDocumentIdentifier<ImportedWebServiceIdentifier, IImportedWebService>
	{
		public ImportedWebServiceIdentifier(ModuleIdentifier moduleIdentifier, string importedWebServiceName)
			: base(moduleIdentifier, importedWebServiceName)
		{
		}
	}
}
