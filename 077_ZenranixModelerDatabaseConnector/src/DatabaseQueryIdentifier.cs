/*
 * Identifies a query by its parent connection identifier and its name. FromString parses stored
 * text using the module and connection identifier types as the parent levels. Resolving a name
 * searches the Queries list of the parent connection.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DatabaseConnector
{
    public class DatabaseQueryIdentifier : IdentifierWithParent<DatabaseQueryIdentifier, DatabaseQuery, DatabaseConnection>
    {
        [FromStorage]
        public static DatabaseQueryIdentifier FromString (string? text)
        {
            return FromString<DatabaseQueryIdentifier>(text, typeof(Projects.ModuleIdentifier), typeof(DatabaseConnectionIdentifier));
        }

        public DatabaseQueryIdentifier (DatabaseConnectionIdentifier databaseConnectionId, string name) : base(databaseConnectionId, name)
        {
        }

        protected override IEnumerable<DatabaseQuery> GetObjectsInSameScope (DatabaseConnection parent)
        {
            return parent.Queries;
        }
    }
}
