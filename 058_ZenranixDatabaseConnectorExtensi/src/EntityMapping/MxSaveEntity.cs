/*
 * Saves database-query mappings into a module's domain model, or builds entities only to fill in
 * attribute metadata for a preview. SaveEntityIntoDomainModel resolves the module by name and
 * picks one path. The save path finds or starts the query and validates every entity mapping. It
 * then creates, reuses or updates each entity through MxEntityService and MxExistingEntityService,
 * commits the transaction, and hands the entities to MxDatabaseQuery to write the query. The
 * configuration DTO given to the constructor is both read and written along the way.
 */
using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.LivePreview;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.DatabaseConnector.Extension.EntityMapping;

public class MxSaveEntity
{
    private readonly IModel Model;
    private readonly string ModuleName;
    private readonly DatabaseConfigurationDto DatabaseConfigurationDTO;

    public MxSaveEntity(IModel aModel, string aModuleName, DatabaseConfigurationDto aDatabaseConfigurationDTO)
    {
        Model = aModel;
        ModuleName = aModuleName;
        DatabaseConfigurationDTO = aDatabaseConfigurationDTO;
    }

    public void SaveEntityIntoDomainModel(bool aIsPreview, IDatabaseConnection aDatabaseConnectionDocument)
    {
        var lModule = ModelUtils.GetModule(Model, ModuleName);
        if (lModule == null)
        { 
            // An unknown module name throws E020 before any transaction starts.
            throw new MxSaveEntityException(MessageUtils.JoinWithComma("E020", ModuleName));
        }

        if (aIsPreview)
        {
            PrepareEntityPreview(lModule);
        }
        else
        {
            SaveQueryAndEntity(aDatabaseConnectionDocument, lModule);
        }
    }

    /// <summary>
    /// Each entity is created only so its attribute names and types can be read back into the
    /// matching mapping's AttributeMetadata. These entities are not added to the domain model, and
    /// no Commit is called here.
    /// </summary>
    private void PrepareEntityPreview(IModule module)
    {
        using ITransaction lTransaction = Model.StartTransaction("Started");
        var lEntityService = new MxEntityService();

        for (int i = 0; i < DatabaseConfigurationDTO.QueryEntityMappingDto.EntityMappingDtoList.Count; i++)
        {
            var lEntity = lEntityService.CreateEntityObject(Model, module, DatabaseConfigurationDTO.QueryEntityMappingDto.EntityMappingDtoList[i]);
            DatabaseConfigurationDTO.QueryEntityMappingDto.EntityMappingDtoList[i].AttributeMetadata = lEntityService.GetEntityMetadata(lEntity);
        }
    }

    private void SaveQueryAndEntity(IDatabaseConnection aDatabaseConnectionDocument, IModule module)
    {
        using ITransaction lTransaction = Model.StartTransaction("Started");
        var lQueryName = DatabaseConfigurationDTO.QueryEntityMappingDto.QueryName;
        var lQueryDocument = new MxDatabaseQuery(this.Model, aDatabaseConnectionDocument);
        var (lQuery, lIsNewQuery) = DatabaseQueryUtils.GetExistingQueryWithQueryStatus(lQueryDocument, lQueryName);
        IList<IEntity> lEntities = new List<IEntity>();
        var lEntityService = new MxEntityService();
        DatabaseQueryUtils.ValidateUniqueQueryNameOrThrow(DatabaseConfigurationDTO, lQuery);
        // The new-query flag is stored on the DTO before IsEntityCreationNeeded, which receives
        // the same DTO.
        DatabaseConfigurationDTO.IsNewQueryMapping = lIsNewQuery;

        // The first loop checks every mapping before any entity is created or changed. Reserved
        // names throw E019, and mappings for new entities must pass the uniqueness check.
        if (EntityMappingUtils.IsEntityCreationNeeded(DatabaseConfigurationDTO))
        {
            foreach (var lEntityMappingDTO in DatabaseConfigurationDTO.QueryEntityMappingDto.EntityMappingDtoList)
            {
                if (lEntityService.IsEntityNameReservedKeyword(lEntityMappingDTO))
                {
                    var lExceptionDetail = new TranslationMessageDto
                    {
                        MessageCode = "E019"
                    };
                    lExceptionDetail.MessageData.Add("entityName", lEntityMappingDTO.EntityName);
                    throw new MxSaveEntityException("E019", lExceptionDetail);
                }
                if (!(lEntityMappingDTO.IsUpdateExistingEntity))
                {
                    lEntityService.IsEntityUnique(module, lEntityMappingDTO);
                }

            }
            var lExistingEntityService = new MxExistingEntityService();
            foreach (EntityMappingDto lEntityMappingDTO in DatabaseConfigurationDTO.QueryEntityMappingDto.EntityMappingDtoList)
            {
                IEntity? lEntity = null;
                if (lEntityMappingDTO.IsUpdateExistingEntity)
                {
                    // The entity is looked up by name when the query is new, IsDMLToSelect is set,
                    // or the mapped entity was deleted. Otherwise it comes from the query's own
                    // table mappings. A missing entity throws E017.
                    lEntity = lIsNewQuery || DatabaseConfigurationDTO.QueryEntityMappingDto.IsDMLToSelect || lEntityMappingDTO.IsEntityDeleted ? lExistingEntityService.GetReusedEntity(Model, module, lEntityMappingDTO)
                    : lExistingEntityService.GetExistingEntity(lQuery, lEntityMappingDTO);
                    if (lEntity == null)
                    {
                        var lExceptionDetail = new TranslationMessageDto
                        {
                            MessageCode = "E017"
                        };
                        lExceptionDetail.MessageData.Add("entityName", lEntityMappingDTO.EntityName);
                        throw new MxSaveEntityException(MessageUtils.JoinWithComma("E017", lEntityMappingDTO.EntityName), lExceptionDetail);
                    }

                    // Metadata is validated before UpdateEntityObject, so an entity with
                    // attributes the metadata lacks is rejected with E016 before anything on it
                    // changes.
                    lExistingEntityService.ValidateEntityMetadata(lEntity, lEntityMappingDTO);
                }
                if (lEntity != null)
                {
                    lEntityService.UpdateEntityObject(Model, lEntity, lEntityMappingDTO);
                }
                else
                {
                    // Mappings that do not reuse an entity get a new one, and only on this path is
                    // the entity added to the module's domain model.
                    lEntity = lEntityService.CreateEntityObject(Model, module, lEntityMappingDTO);
                    module.DomainModel.AddEntity(lEntity);
                }
                lEntities.Add(lEntity);
            }
        }
        else
        {
            // Without entity creation, the query must still point at an entity. If its first table
            // mapping no longer resolves, E018 is thrown with the entity's full name and the query
            // name. lEntities stays empty on this path.
            var lTableMappings = lQuery.GetTableMappings();
            if (lTableMappings.Count > 0 && lTableMappings[0].Entity.Resolve() == null)
            {
                var lExceptionDetails = new TranslationMessageDto
                {
                    MessageCode = "E018"
                };
                lExceptionDetails.MessageData.Add("entityName", lTableMappings[0].Entity.FullName);
                lExceptionDetails.MessageData.Add("queryName", lQueryName);
                throw new MxSaveEntityException(MessageUtils.JoinWithComma("E018", lTableMappings[0].Entity.FullName, lQueryName), lExceptionDetails);
            }
        }

        // The transaction is committed before AddQueryToDocument receives the collected entities
        // and the query.
        lTransaction.Commit();
        lQueryDocument.AddQueryToDocument(lEntities, DatabaseConfigurationDTO, lQuery);
    }
}
