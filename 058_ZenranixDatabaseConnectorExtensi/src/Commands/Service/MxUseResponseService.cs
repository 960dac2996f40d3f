using System.Collections.Generic;
using System.Linq;
using Zenranix.DatabaseConnector.Extension.EntityMapping;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Commands.Service;

/// <summary>
/// Static-only service that fills a query entity mapping DTO with comparison results against a
/// saved query of the same name; the private constructor blocks instantiation.
/// </summary>
public class MxUseResponseService
{
    private MxUseResponseService()
    {
    }

    /// <summary>
    /// Precondition: both lists hold at least one entry, since index 0 is read unchecked.
    /// </summary>
    private static void CompareSelectQueryMapping(IReadOnlyList<ITableMapping> tableMappings,
        QueryEntityMappingDto queryEntityMappingDto, int aQueryType)
    {
        var mxEntityMappingService = new MxEntityMappingService();

        // When the saved query's type value is 3, the first entity is only flagged as a data
        // structure change and no attribute comparison runs.
        if (aQueryType == 3)
        {
            queryEntityMappingDto.EntityMappingDtoList[0].IsDataStructureChange = true;
            return;
        }

        mxEntityMappingService.CompareAndPrepareEntityMapping(tableMappings[0],
            queryEntityMappingDto.EntityMappingDtoList[0]);
    }

    /// <summary>
    /// Compares the first entity, and the second entity plus their association only when both lists
    /// have more than one entry.
    /// </summary>
    private static void CompareCallableQueryMapping(IReadOnlyList<ITableMapping> tableMappings,
        QueryEntityMappingDto queryEntityMappingDto)
    {
        var mxEntityMappingService = new MxEntityMappingService();
        mxEntityMappingService.CompareEntityAttributes(tableMappings[0],
            queryEntityMappingDto.EntityMappingDtoList[0]);
        if (tableMappings.Count > 1 && queryEntityMappingDto.EntityMappingDtoList.Count > 1)
        {
            mxEntityMappingService.CompareEntityAttributes(tableMappings[1],
                queryEntityMappingDto.EntityMappingDtoList[1]);
            // Both table mapping entities are resolved here, so each mapping must point at an
            // entity that still exists in the model.
            mxEntityMappingService.CompareAssociation(queryEntityMappingDto, tableMappings[0].Entity.Resolve(),
                tableMappings[1].Entity.Resolve());
        }
    }

    /// <summary>
    /// The method is reading the Database document and check whether the queryName is available or not
    /// If available then we are doing the comparison
    /// </summary>
    /// <param name="aModel"></param>
    /// <param name="aDatabaseConfigurationDTO"></param>
    /// <param name="aDatabaseConnectionDocument"></param>
    /// <returns></returns>
    public static QueryEntityMappingDto PrepareQueryEntityMapping(IModel aModel,
        DatabaseConfigurationDto aDatabaseConfigurationDTO,
        IDatabaseConnection aDatabaseConnectionDocument)
    {
        var queryEntityMappingDto = aDatabaseConfigurationDTO.QueryEntityMappingDto;

        var moduleName = DocumentUtils.GetModuleName(aDatabaseConnectionDocument.QualifiedName.FullName);

        // read the entity folder and create a temporary entity with the details. This entity is not added to Zenranix Studio Pro yet and is added only after save
        var mxSaveEntity = new MxSaveEntity(aModel, moduleName, aDatabaseConfigurationDTO);
        // Must run before the comparison below, which compares against the temporary entity this
        // builds.
        mxSaveEntity.SaveEntityIntoDomainModel(true, null);

        // read the query name and compare with the existing one.
        var (existingQuery, isNameUnAvailable) =
            DatabaseQueryUtils.GetExistingQueryWithQueryStatus(
                new Documents.MxDatabaseQuery(aModel, aDatabaseConnectionDocument),
                aDatabaseConfigurationDTO.QueryName);
        // A taken name means a saved query exists, so its mappings are compared and its parameters
        // and name are carried over.
        if (!isNameUnAvailable)
        {
            var tableMappings = existingQuery.GetTableMappings();

            // A saved query with no table mappings is treated as a DML query being switched to
            // SELECT.
            if (tableMappings.Count > 0)
            {
                // for callable, stored procedure and function type query we can update the entity attributes and its association
                if (aDatabaseConfigurationDTO.QueryType == QueryTypes.CALLABLE)
                {
                    CompareCallableQueryMapping(tableMappings, queryEntityMappingDto);
                }

                // Check if a read remote service is a DML selected to SELECT. If so no comparison needed as these queries will be saved as read remote service
                // else we compare the table mapping entity with the new entity pulled from the external database the same way other query types are compared
                if (aDatabaseConfigurationDTO.QueryType == QueryTypes.SELECT)
                {
                    CompareSelectQueryMapping(tableMappings, queryEntityMappingDto, existingQuery.QueryType);
                }

                queryEntityMappingDto.QueryParameterDTOList =
                    ModelUtils.GetQueryParameterList(existingQuery);
                queryEntityMappingDto.QueryName = existingQuery.Name;
            }
            else
            {
                queryEntityMappingDto.IsDMLToSelect = true;
            }
        }

        // Callable queries never receive the document entity list.
        if (aDatabaseConfigurationDTO.QueryType != QueryTypes.CALLABLE)
        {
            var mxReadDocumentEntities = new Documents.MxReadDocumentEntities(aDatabaseConnectionDocument);
            queryEntityMappingDto.EntityList = mxReadDocumentEntities.ReadDatabaseDocumentEntityList();
        }

        // Set last so the DTO reports the newly chosen query type, not the saved query's type.
        queryEntityMappingDto.QueryType = aDatabaseConfigurationDTO.QueryType;
        return queryEntityMappingDto;
    }
}
