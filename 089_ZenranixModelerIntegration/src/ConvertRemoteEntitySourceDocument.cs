/*
 * Fills in RemoteSourceDocumentId on remote domain entities by finding which consumed OData
 * service lists each entity. Convert visits only remote entities. It builds the entity-to-service
 * map once, on the first remote entity, so projects without remote entities never scan services.
 * Every remote entity is passed to FixIDs, whether or not a service was found for it.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    public class ConvertRemoteEntitySourceDocument : OneTimeConversionBase
    {
        public override string Name => "ConvertRemoteEntitySourceDocument";

        public override void Convert(IProject project)
        {
            Dictionary<EntityIdentifier, RemoteEntitySourceDocumentIdentifier> sourceDocuments = null;
            foreach (var entity in project.GetAllStorageObjects<Entity>().Where(entity => entity.IsRemote))
            {
                // The map is created lazily here and then reused for the remaining entities.
                sourceDocuments = sourceDocuments ?? CreateSourceDocumentsMap(project);
                if (sourceDocuments.TryGetValue(entity.Identifier, out var sourceDocumentId))
                {
                    entity.RemoteSourceDocumentId = sourceDocumentId;
                }
                FixIDs(entity);
            }
        }

        private static Dictionary<EntityIdentifier, RemoteEntitySourceDocumentIdentifier> CreateSourceDocumentsMap(IProject project)
        {
            var sourceDocumentsMap = new Dictionary<EntityIdentifier, RemoteEntitySourceDocumentIdentifier>();

            var consumedODataServices = ProjectUtil.GetDocuments<ConsumedODataService>(project, false, false);
            foreach (var consumedODataService in consumedODataServices)
            {
                var entityIds = consumedODataService.Entities.Select(entity => entity.EntityId);
                foreach (var entityId in entityIds)
                {
                    // OData entities that have no linked domain entity are skipped, so they never
                    // become dictionary keys.
                    if (entityId != null)
                    {
                        // The indexer overwrites existing entries. If two services list the same
                        // entity, the one enumerated last is kept.
                        sourceDocumentsMap[entityId] = (RemoteEntitySourceDocumentIdentifier)consumedODataService.Identifier;
                    }
                }
            }

            return sourceDocumentsMap;
        }
    }
}
