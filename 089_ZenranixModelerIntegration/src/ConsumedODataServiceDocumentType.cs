/*
 * Describes the consumed OData service as a named document type in the services category, and
 * builds its identifiers from the owning module's identifier plus the document name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[Service]
	public class ConsumedODataServiceDocumentType : NamedDocumentType<ConsumedODataService>
	{
		public override LocalizableString Name => $"Consumed OData service";

		public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new ConsumedODataServiceIdentifier(module.Identifier, name);
		}
	}
}
