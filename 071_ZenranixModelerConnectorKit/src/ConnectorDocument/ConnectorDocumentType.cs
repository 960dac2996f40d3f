/*
 * Describes the Connector document kind to the modeler and lists it in the integration services
 * category.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.ConnectorKit.Model;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ConnectorKit.ConnectorDocument
{
	[Service]
	public class ConnectorDocumentType : NamedDocumentType<Connector>
	{
		public override LocalizableString Name => "Consume Connector";

		public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

        /// <summary>
        /// Builds a ConnectorIdentifier from the module's identifier and the given document name.
        /// </summary>
        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new ConnectorIdentifier(module.Identifier, name);
        }
    }
}
