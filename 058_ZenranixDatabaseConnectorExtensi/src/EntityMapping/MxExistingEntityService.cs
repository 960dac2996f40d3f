/*
 * Finds an entity to reuse for a database-query mapping and checks that its attributes agree with
 * the incoming attribute metadata. GetExistingEntity searches a query's table mappings, and
 * GetReusedEntity looks the name up in a module through MxEntityService.GetEntity.
 * ValidateEntityMetadata rejects an entity whose attributes the metadata does not cover.
 */
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.DatabaseConnector.Extension.EntityMapping;
public class MxExistingEntityService // get and validate existing entity
{
    /// <summary>
    /// With exactly one table mapping, that mapping's entity is returned without comparing names.
    /// With several, the first whose entity name or table name matches ignoring case wins. Resolve
    /// can still yield null.
    /// </summary>
    public IEntity? GetExistingEntity(IDatabaseQuery databaseQuery, EntityMappingDto aEntityMappingDto)
    {
        if (databaseQuery == null)
        return null;

        if (databaseQuery.GetTableMappings().Count == 0)
        return null;

        if (databaseQuery.GetTableMappings().Count == 1)
        return databaseQuery.GetTableMappings()[0].Entity.Resolve(); 

        foreach (ITableMapping lTableMapping in databaseQuery.GetTableMappings())
        {
        if (lTableMapping.Entity.Name.Equals(aEntityMappingDto.EntityName, StringComparison.OrdinalIgnoreCase) || (lTableMapping.TableName.Equals(aEntityMappingDto.TableName, StringComparison.OrdinalIgnoreCase)))
        return lTableMapping.Entity.Resolve();   
        }
        return null;
    }

    public IEntity? GetReusedEntity(IModel aModel, IModule aModule, EntityMappingDto aEntityMappingDto)
    {
        var lModule = aModule;
        var lEntityName = aEntityMappingDto.EntityName;

        // When the name carries a module part, the lookup moves to that module. The plain entity
        // name is then written back into the DTO, so later steps such as UpdateEntityObject's
        // rename check compare against the plain name.
        var lExtractionResult = MxRegularExpressionsUtils.ExtractEntityAndModule(lEntityName);
        // Perform an internal check, if module and entity names are found that belongs to the selected Studio Pro document. Then override selected Studio Pro document with found matching document. This is a work around for missing reuse of existing entity in external module and BYOQ
        if (lExtractionResult != null)
        {
            lEntityName = lExtractionResult.EntityName;
            lModule = ModelUtils.GetModule(aModel, lExtractionResult.ModuleName);
        }

        aEntityMappingDto.EntityName = lEntityName;
        return new MxEntityService().GetEntity(lModule, lEntityName);
    }

    //validates the metadata information for the entity.
    public void ValidateEntityMetadata(IEntity existingEntity, EntityMappingDto aEntityMappingDto)
    {
        // Keys are lower-cased attribute names, so duplicates differing only by case make
        // ToDictionary throw. Each existing attribute must appear here with a status other than
        // Added, or E016 is thrown. Metadata entries with no matching attribute are not checked.
        var lColumnMetadataDictionary = aEntityMappingDto.AttributeMetadata.ToDictionary(aAttribute => aAttribute.Name.ToLower(), aAttribute => aAttribute);
        foreach (var lExistingEntityAttribute in existingEntity.GetAttributes())
        {
            if (!lColumnMetadataDictionary.TryGetValue(lExistingEntityAttribute.Name.ToLower(), out var existingAttributeMetadataDTO)
                        || existingAttributeMetadataDTO.attributeStatus == Library.Enums.AttributeStatus.Added)
            {
                var lExceptionDetails = new TranslationMessageDto
                {
                    MessageCode = "E016"
                };
                lExceptionDetails.MessageData.Add("entityName", existingEntity.Name);
                throw new MxSaveEntityException(MessageUtils.JoinWithComma("E016", existingEntity.Name), lExceptionDetails);
            }
        }
    }
}
