/*
 * Lists display names for the entities mapped by the connection document's queries.
 * Stored-procedure queries are skipped, as are mappings whose entity no longer resolves. Entities
 * from the document's own module are shown by name alone; entities from other modules carry the
 * module in brackets.
 */
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.DatabaseConnector.Extension.Documents
{
    public class MxReadDocumentEntities
    {
        private IDatabaseConnection DatabaseConnectionDocument { get; set; }

        public MxReadDocumentEntities(IDatabaseConnection aDatabaseConnectionDocument)
        {
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        public List<string> ReadDatabaseDocumentEntityList()
        {
            List<string> entityList = new List<string>();
            var moduleName = DocumentUtils.GetModuleName(DatabaseConnectionDocument.QualifiedName.FullName);

            foreach (var query in DatabaseConnectionDocument.GetQueries())
            {
                // Stored-procedure queries are skipped, so their mapped entities never appear in
                // the list.
                if (query.QueryType == (int)Library.Enums.QueryTypes.StoredProcedure)
                {
                    continue;
                }

                foreach (var tableMapping in query.GetTableMappings())
                {
                    var entity = tableMapping.Entity.Resolve();
                    if (entity != null)
                    {
                        var entityModuleName = DocumentUtils.GetModuleName(entity.QualifiedName.FullName);
                        // The module comparison ignores case, so for example an entity Customer in
                        // module Sales is shown as "Customer [Sales]" when the document lives
                        // elsewhere, and as "Customer" when it lives in Sales.
                        var displayName = entityModuleName.Equals(moduleName, StringComparison.OrdinalIgnoreCase) ? entity.Name : entity.Name + " [" + entityModuleName + "]";
                        entityList.Add(displayName);
                    }
                }
            }

            // Distinct removes duplicates that arise when several queries map the same entity.
            return entityList.Distinct().ToList();
        }
    }
}
