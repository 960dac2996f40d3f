/*
 * Compares the attributes of an existing domain entity chosen for reuse against the columns of the
 * query being edited, and marks each attribute as Matched, New or Removed. GetReusedEntityMetadata
 * resolves the entity by a name that may carry a module prefix and reads its attributes and
 * persistable flag. GetUpdatedEntityMapping then merges that output into the first entity mapping
 * of the configuration DTO's query, changing it in place. Both methods read the
 * DatabaseConfigurationDto given at construction. Attribute names and types are compared without
 * regard to letter case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Extension.EntityMapping;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.DatabaseConnector.Extension.Commands.Service
{
    /// <summary>
    /// Service to get the data of reused entity.
    /// </summary>
    public class MxReuseEntityService
    {
        /// <summary>
        /// The request's QueryEntityMappingDto supplies both the name of the entity to reuse and
        /// the mapping that is updated in place.
        /// </summary>
        private DatabaseConfigurationDto DatabaseConfigurationDTO;
        public MxReuseEntityService(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            DatabaseConfigurationDTO = aDatabaseConfigurationDTO;
        }

        /// <summary>
        /// Get entity metadata from existing model.
        /// </summary>
        /// <param name="aDatabaseConnectionDocument"></param>
        /// <returns>Returns entity mapping data transfer object</returns>
        /// <exception cref="MxNotFoundException"></exception>
        public EntityMappingDto GetReusedEntityMetadata(IDatabaseConnection aDatabaseConnectionDocument)
        {
            var entityName = DatabaseConfigurationDTO.QueryEntityMappingDto.ReuseEntityName;
            var moduleName = DocumentUtils.GetModuleName(aDatabaseConnectionDocument.QualifiedName.FullName);

            // If the name matches the module-qualified form that ExtractEntityAndModule
            // recognizes, its module replaces the connection document's module. Otherwise the bare
            // name is looked up in the connection document's own module.
            var entityModuleDto = MxRegularExpressionsUtils.ExtractEntityAndModule(entityName);

            if (entityModuleDto != null)
            {
                entityName = entityModuleDto.EntityName;
                moduleName = entityModuleDto.ModuleName;
            }

            IModule module = ModelUtils.GetModule(ExtensionState.GetInstance.Model, moduleName);
            MxEntityService entityService = new();
            IEntity entity = entityService.GetEntity(module, entityName);

            if (entity == null)
            {
                // A missing entity throws MxNotFoundException with code E007. The entity name is
                // joined into the message text and also stored under the key entityName.
                var exceptionMessage = MessageUtils.JoinWithComma("E007", entityName);
                TranslationMessageDto translationMessageDto = new()
                {
                    MessageCode = "E007"
                };
                translationMessageDto.MessageData.Add("entityName", entityName);
                throw new MxNotFoundException(exceptionMessage, translationMessageDto);
            };

            EntityMappingDto entityMappingDto = new();
            new MxEntityMappingService().SetIsPersistable(entityMappingDto, entity);
            // The name is returned as typed, including any module prefix, rather than the bare
            // name used for the lookup.
            entityMappingDto.EntityName = DatabaseConfigurationDTO.QueryEntityMappingDto.ReuseEntityName;
            entityMappingDto.AttributeMetadata = entityService.GetEntityMetadata(entity);

            return entityMappingDto;
        }

        /// <summary>
        /// Update query data with updated entity and attribute data.
        /// </summary>
        /// <param name="aReusedEntityMappingDto"></param>
        /// <returns>Returns query mapping data transfer object.</returns>
        public QueryEntityMappingDto GetUpdatedEntityMapping(EntityMappingDto aReusedEntityMappingDto)
        {
            QueryEntityMappingDto queryEntityMappingDto = DatabaseConfigurationDTO.QueryEntityMappingDto;

            // When query is changed then EntityMappingDtoList will be empty, so just return currentQuery data.
            if (queryEntityMappingDto == null || queryEntityMappingDto.EntityMappingDtoList == null || queryEntityMappingDto.EntityMappingDtoList.Count == 0)
            {
                return queryEntityMappingDto;
            }

            // When existing entity has no attribute then, just return currentQuery data.
            if (aReusedEntityMappingDto.AttributeMetadata.Count <= 0)
            {
                return queryEntityMappingDto;
            }

            // Only the first entity mapping is merged; any later mappings in the list are left
            // untouched.
            EntityMappingDto currentEntityMappingDto = queryEntityMappingDto.EntityMappingDtoList[0];


            // Earlier merge results are undone first, so merging again with another entity starts
            // from the query's own columns rather than from the previous outcome.
            ResetAttribute(currentEntityMappingDto);

            currentEntityMappingDto.EntityName = aReusedEntityMappingDto.EntityName;
            currentEntityMappingDto.IsPersistable = aReusedEntityMappingDto.IsPersistable;

            currentEntityMappingDto.IsUpdateExistingEntity = true;
            currentEntityMappingDto.IsDataStructureChange = true;

            // Keys are lowercased, so two reused attributes whose names differ only by case make
            // ToDictionary throw on the duplicate key.
            var reusedEntityAttributeMap = aReusedEntityMappingDto.AttributeMetadata.ToDictionary(attribute => attribute.Name.ToLower());          

            foreach (var currentAttribute in currentEntityMappingDto.AttributeMetadata)
            {
                // The original column name is saved before any renaming, so ResetAttribute can
                // restore it on a later merge.
                currentAttribute.columnName = currentAttribute.Name;

                // For example, a current column ID of type Integer against a reused attribute id
                // of type integer is marked Matched on both sides. Against an id of type String,
                // the current attribute is sent to createUniqueAttribute instead.
                if (reusedEntityAttributeMap.TryGetValue(currentAttribute.Name.ToLower(), out var reusedAttribute))
                {
                    if (reusedAttribute.Type.Equals(currentAttribute.Type, StringComparison.OrdinalIgnoreCase))
                    {
                        reusedAttribute.attributeStatus = AttributeStatus.Matched;
                        currentAttribute.attributeStatus = AttributeStatus.Matched;
                        continue;
                    }
                    createUniqueAttribute(currentAttribute, reusedEntityAttributeMap);
                }
                else
                {
                    currentAttribute.attributeStatus = AttributeStatus.New;
                }
            }

            // Reused attributes that no column matched are appended to the current mapping as
            // Removed, so the list ends up holding every current column plus each unmatched entity
            // attribute.
            foreach (var attribute in aReusedEntityMappingDto.AttributeMetadata)
            {
                if (attribute.attributeStatus != AttributeStatus.Matched)
                {
                    attribute.attributeStatus = AttributeStatus.Removed;
                    currentEntityMappingDto.AttributeMetadata.Add(attribute);
                }
            }

            return queryEntityMappingDto;
        }

        /// <summary>
        /// Walks the list backward so that RemoveAt does not shift items not yet visited. Removed
        /// entries are deleted. Any other attribute that is not Unchanged gets its saved columnName
        /// back as its Name and returns to Unchanged.
        /// </summary>
        private void ResetAttribute(EntityMappingDto entityMappingDto)
        {
            // Reset the attributes which in edit mode.
            var currentEntityMappingDtoList = entityMappingDto.AttributeMetadata;

            for (int i = currentEntityMappingDtoList.Count - 1; i >= 0; i--)
            {
                var attribute = currentEntityMappingDtoList[i];
                if (attribute.attributeStatus == AttributeStatus.Removed)
                {
                    currentEntityMappingDtoList.RemoveAt(i);
                    continue;
                }

                if (attribute.attributeStatus != AttributeStatus.Unchanged)
                {
                    attribute.Name = attribute.columnName;
                    attribute.columnName = null;
                    attribute.attributeStatus = AttributeStatus.Unchanged;
                }
                
            }

        }

        /// <summary>
        /// Tries Name_1, Name_2 and so on against the reused attributes. A candidate of the same
        /// type is matched, a candidate of another type moves on, and the first unused candidate
        /// makes the attribute New under that name. For example, a current Code of type String,
        /// with reused code_1 of type Integer and no code_2, ends as Code_2 with status New.
        /// </summary>
        private void createUniqueAttribute(AttributeMetadataDto currentAttribute, Dictionary<string, AttributeMetadataDto> reusedEntityAttributeMap)
        {
            var counter = 1;
            var candidateName = $"{currentAttribute.Name}_{counter}"; 
            
            // Each candidate is built from the unchanged current Name, so the suffixes never stack
            // into forms like Name_1_2.
            while (reusedEntityAttributeMap.TryGetValue(candidateName.ToLower(), out var existingAttribute))
            {
                if (existingAttribute.Type.Equals(currentAttribute.Type, StringComparison.OrdinalIgnoreCase))
                {
                    currentAttribute.Name = candidateName;
                    currentAttribute.attributeStatus = AttributeStatus.Matched;
                    existingAttribute.attributeStatus = AttributeStatus.Matched;
                    return;
                }
                counter++;
                candidateName = $"{currentAttribute.Name}_{counter}";
            }
            
            currentAttribute.attributeStatus = AttributeStatus.New;
            currentAttribute.Name = candidateName;
        }
    }
}
