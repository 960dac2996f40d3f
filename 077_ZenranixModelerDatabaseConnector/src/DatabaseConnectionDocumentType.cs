/*
 * Registers DatabaseConnection as a named document type under the integration plugin's services
 * category. It builds a connection's identifier from the module and name, the same way
 * DatabaseConnection.Identifier does.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector
{
    [Service]
    public class DatabaseConnectionDocumentType : NamedDocumentType<DatabaseConnection>
    {
        public override LocalizableString Name => "DatabaseConnection";

        public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

        public override Identifier CreateIdentifier (IModule module, string name)
        {
            return new DatabaseConnectionIdentifier(module.Identifier, name);
        }
    }
}
