/*
 * Identifier for consumed REST service documents, made from the owning module's identifier and the
 * document name. All of its behavior comes from the generic base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
	public class ConsumedRestServiceIdentifier
		: NamedDocumentIdentifier<ConsumedRestServiceIdentifier, ConsumedRestService>
	{
		public ConsumedRestServiceIdentifier(ModuleIdentifier moduleIdentifier, string name)
			: base(moduleIdentifier, name)
		{
		}
	}
}
