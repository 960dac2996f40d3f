/*
 * Derives an offline schema for one user role from the offline widgets that the collector finds on
 * a page. The data sources of those widgets supply two things: the set of entities to store, and,
 * for each entity, the association names that database-source paths use to reach it first. Each
 * stored entity gets a fetch instruction and a table, and the table carries that entity's index
 * names.
 */
using System.Linq;
using System.Collections.Generic;

using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Offline;
using static Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Offline.OfflineSchema;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
    internal interface IOfflineSchemaBuilder
    {
        OfflineSchema BuildSchema(
            ISecuredDocument startingPoint,
            UserRoleIdentifier roleId);
    }

    [Service]
    internal class OfflineSchemaBuilder : IOfflineSchemaBuilder
    {
        readonly IOfflineWidgetCollector offlineWidgetCollector;

        public OfflineSchemaBuilder(IOfflineWidgetCollector offlineWidgetCollector)
        {
            this.offlineWidgetCollector = offlineWidgetCollector;
        }

        public OfflineSchema BuildSchema(
            ISecuredDocument startingPoint,
            UserRoleIdentifier roleId)
        {
            // Any starting point that is not a Page yields a schema with no fetch instructions and
            // no tables.
            var page = startingPoint as Page;
            if (page == null)
            {
                return new OfflineSchema(roleId, new OfflineSchemaFetchInstruction[0], new OfflineSchemaTable[0]);
            }

            var widgets = offlineWidgetCollector.Collect(page, roleId);

            // Build Required Indexes Table
            var dataSources = widgets.Select(ew => ew.DataSource).ToArray();
            // Indexes come only from database sources with a path; only the first step of each
            // path is used. Each entry maps an entity to the association names that reach it.
            var requiredIndexes =
                dataSources
                    .OfType<OfflineDatabaseSource>()
                    .Where(source => source.EntityPath.HasSteps)
                    .Select(source => source.EntityPath.Steps.First())  // Only the first step is required for the indexes
                    .Select(step => new { entity = step.EntityId, referencedFrom = step.AssociationId.FullName })
                    .GroupBy(x => x.entity)
                    .ToDictionary(x => x.Key, x => x.Select(y => y.referencedFrom).ToArray());

            // Distinct keeps one fetch instruction and one table per entity, even when several
            // sources reach that entity.
            var databaseEntities = dataSources.SelectMany(GetEntityPathSourceEntities).Distinct().ToArray();

            var offlineSchema = new OfflineSchema(
                roleId,
                databaseEntities.Select(e => new OfflineSchemaFetchInstruction(e.FullName, "//" + e.FullName)),
                databaseEntities.Select(e => new OfflineSchemaTable(e.FullName, requiredIndexes.GetOrDefault(e, new string[0])))
            );

            return offlineSchema;
        }

        /// <summary>
        /// Non-EntityPathSource sources yield nothing, so they add no entities to the schema.
        /// </summary>
        static IEnumerable<EntityIdentifier> GetEntityPathSourceEntities(DataSource dataSource)
        {
            var entityPathSource = dataSource as EntityPathSource;
            if (entityPathSource != null)
            {
                // A path with steps yields every step's entity in order, and duplicates are left
                // for the caller to remove. A path without steps yields only the source's own
                // entity.
                if (entityPathSource.EntityPath.HasSteps)
                {
                    foreach (var step in entityPathSource.EntityPath.Steps)
                    {
                        yield return step.EntityId;
                    }
                }
                else
                {
                    yield return entityPathSource.EntityId;
                }
            }
        }
    }
}
