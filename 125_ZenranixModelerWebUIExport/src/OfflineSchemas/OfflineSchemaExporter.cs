/*
 * Builds offline schemas for a navigation profile, one per user role, starting from that role's
 * home page. A collector gathers the data the page needs as OfflineDataInfo entries. Entity
 * identifiers are pulled out of each entry's path and deduplicated. List entries become fetch
 * instructions, and all entries feed the entity list.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
    [Service]
    internal class OfflineSchemaExporter : IOfflineSchemaExporter
    {
        private readonly IOfflineDataCollector offlineDataCollector;

        public OfflineSchemaExporter(IOfflineDataCollector offlineDataCollector)
        {
            this.offlineDataCollector = offlineDataCollector;
        }

        public IEnumerable<OfflineSchema> Export(IProject project, NavigationProfile profile)
        {
            // Other profile kinds get no schemas. The Select result is lazy, so BuildSchema runs
            // for a role only when the caller enumerates it.
            if (profile.Kind != ProfileKind.Web && profile.Kind != ProfileKind.Native)
                return new OfflineSchema[0];
            return project.Security.UserRoles.Select(r => BuildSchema(profile.GetHomePage(r).Document, r.Identifier));
        }

        private OfflineSchema BuildSchema(ISecuredDocument startingPoint, UserRoleIdentifier roleId)
        {
            // A home document that is not a Page yields a schema for that role with no fetch
            // instructions and no entities.
            if (!(startingPoint is Page page)) return new OfflineSchema(roleId, new OfflineSchema.OfflineSchemaFetchInstruction[0], new string[0]);
            // Materialized once because both queries below read it.
            var result = offlineDataCollector.Collect(page, roleId).ToArray();
            var fetchInstructions = result
                .Where(info => info.IsList)
                .SelectMany(info => EntityIds(info.EntityPath))
                .Distinct()
                .Select(entityId => new OfflineSchema.OfflineSchemaFetchInstruction(entityId.FullName, $"//{entityId.FullName}"));
            var entities = result
                .SelectMany(info => EntityIds(info.EntityPath))
                .Distinct().Select(entityId => entityId.ToString());
            return new OfflineSchema(roleId, fetchInstructions, entities);
        }

        internal static IEnumerable<EntityIdentifier> EntityIds(IPath entityPath)
        {
            return entityPath.Identifiers
                .SelectMany(id => id.GetAllIdentifiers())
                .OfType<EntityIdentifier>();
        }
    }
}
