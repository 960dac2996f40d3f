/*
 * Identifies a consumed OData service document by its module identifier and name. FromString,
 * marked for storage loading, parses stored text into this concrete type, with ModuleIdentifier as
 * the parent identifier type.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[UIName("Consumed odata service")]
	public class ConsumedODataServiceIdentifier : RemoteEntitySourceDocumentIdentifier<ConsumedODataService>
	{
		public ConsumedODataServiceIdentifier(ModuleIdentifier moduleIdentifier, string name) : base(moduleIdentifier, name)
		{
		}

		[FromStorage]
		public static new ConsumedODataServiceIdentifier FromString(string text)
		{
			return FromString<ConsumedODataServiceIdentifier>(text, typeof(ModuleIdentifier));
		}
	}
}
