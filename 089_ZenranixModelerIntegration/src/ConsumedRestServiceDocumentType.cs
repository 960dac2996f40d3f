/*
 * Registers consumed REST services as a named document type. It gives them their display name,
 * places them in the integration plugin's services category, and builds their identifiers from a
 * module's identifier plus the document name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ServiceAttribute]
	public class ConsumedRestServiceDocumentType
		: NamedDocumentType<ConsumedRestService>
	{
		public override LocalizableString Name => "Consumed REST service";

		public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new ConsumedRestServiceIdentifier(module.Identifier, name);
		}
	}
}
