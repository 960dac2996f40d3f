/*
 * Turns a stored database query into a QueryEntityMappingDto for the editor. The query text, name,
 * type and parameters are copied. Each table mapping becomes an EntityMappingDto with its table
 * name and, when its entity resolves, the entity name, attribute metadata and persistable flag.
 * With two or more table mappings, the name of the first association found between the first two
 * resolved entities is also recorded. One MxEntityService and one MxEntityMappingService are
 * shared across all table mappings in a call.
 */
using Zenranix.DatabaseConnector.Extension.EntityMapping;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.DatabaseConnector.Extension.Commands.Service
{
    public class MxPopulateQueryDataService
    {
        /// <summary>
        /// Builds the DTO from the query alone and never writes to the model.
        /// </summary>
        public QueryEntityMappingDto PrepareQueryResultToPopulate(IDatabaseQuery aDatabaseQuery)
        {
            QueryEntityMappingDto queryEntityMappingDto = new();

            queryEntityMappingDto.Query = aDatabaseQuery.Query;
            queryEntityMappingDto.QueryName = aDatabaseQuery.Name;
            // The stored type is cast straight to QueryTypes, so the mapping relies on the two
            // enums sharing numeric values.
            queryEntityMappingDto.QueryType = (QueryTypes)aDatabaseQuery.QueryType;
            if (aDatabaseQuery.GetTableMappings().Count > 0)
            {
                MxEntityService entityService = new();
                MxEntityMappingService mxEntityMappingService = new();
                foreach (var tableMapping in aDatabaseQuery.GetTableMappings())
                {
                    EntityMappingDto entityMappingDTO = PrepareEntityPreviewData(tableMapping, entityService, mxEntityMappingService);
                    queryEntityMappingDto.EntityMappingDtoList.Add(entityMappingDTO);
                }

                // Only the first two mappings are checked, so with three or more, later entities
                // play no part in the association name.
                if (aDatabaseQuery.GetTableMappings().Count > 1)
                {
                    var firstEnttiy = aDatabaseQuery.GetTableMappings()[0].Entity.Resolve();
                    var secondEntity = aDatabaseQuery.GetTableMappings()[1].Entity.Resolve();
                    if (firstEnttiy != null && secondEntity != null)
                    {
                        // Associations are searched in both directions between the second and
                        // first entity, and only the first one found is named. If either entity
                        // doesn't resolve or no association exists, EntityAssociationName is left
                        // unset.
                        var associations = secondEntity.GetAssociations(AssociationDirection.Both, firstEnttiy);
                        if (associations.Count > 0)
                        {
                            queryEntityMappingDto.EntityAssociationName = associations[0].Association.Name;
                        }
                    }
                }
            }
            // Parameters are filled whether or not the query has any table mappings.
            queryEntityMappingDto.QueryParameterDTOList = ModelUtils.GetQueryParameterList(aDatabaseQuery);
            return queryEntityMappingDto;
        }
        /// <summary>
        /// Prepare entity and attribute data to create entity.
        /// </summary>
        /// <param name="aTableMapping"></param>
        /// <param name="aMxEntityService"></param>
        /// <param name="aMxEntityMappingService"></param>
        /// <returns></returns>
        private EntityMappingDto PrepareEntityPreviewData(ITableMapping aTableMapping, MxEntityService aMxEntityService, MxEntityMappingService aMxEntityMappingService)
        {
            EntityMappingDto entityMappingDTO = new();
            entityMappingDTO.TableName = aTableMapping.TableName;
            // If the entity reference does not resolve, the DTO still holds the table name but has
            // no entity name, attributes or persistable flag.
            var entity = aTableMapping.Entity.Resolve();
            if (entity != null)
            {
                entityMappingDTO.EntityName = entity.Name;
                entityMappingDTO.AttributeMetadata = aMxEntityService.GetEntityMetadata(entity);
                aMxEntityMappingService.SetIsPersistable(entityMappingDTO, entity);
            }

            return entityMappingDTO;
        }
    }
}
