/*
 * Identifies a database connection by its module identifier and name; all of its behaviour comes
 * from the generic named-document identifier base.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DatabaseConnector
{
    public class DatabaseConnectionIdentifier : NamedDocumentIdentifier<DatabaseConnectionIdentifier, DatabaseConnection>
    {
        public DatabaseConnectionIdentifier (Projects.ModuleIdentifier moduleIdentifier, string name) : base(moduleIdentifier, name)
        {
        }
    }
}
