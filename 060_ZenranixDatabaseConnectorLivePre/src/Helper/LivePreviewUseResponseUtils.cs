/*
 * Builds the entity mapping offered after a preview. The mapping holds the query text and up to
 * two entity definitions: one for a callable's parameters and one for the returned result-set
 * columns. Each entity is named from the query through the sanitizing helper below.
 */
#nullable disable

using System.Collections.Generic;
using System.Linq;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Utilities;

namespace Zenranix.DatabaseConnector.LivePreview.Helper;

public static class LivePreviewUseResponseUtils
{
    public static QueryEntityMappingDto GetQueryEntityMapping(DatabaseConfigurationDto aDatabaseConfigurationDTO)
    {
        // A null configuration yields null rather than an empty mapping.
        if (aDatabaseConfigurationDTO is null)
        {
            return null;
        }

        QueryEntityMappingDto loQueryEntityMappingDto = new()
        {
            Query = aDatabaseConfigurationDTO.Query
        };

        // The order matters: the callable parameter entity must be added first, because the
        // result-set step reads it back as EntityMappingDtoList[0] to build the association name.
        AddCallableParametersIfApplicable(aDatabaseConfigurationDTO, loQueryEntityMappingDto);
        AddResultSetMappingIfApplicable(aDatabaseConfigurationDTO, loQueryEntityMappingDto);

        return loQueryEntityMappingDto;
    }

    private static void AddCallableParametersIfApplicable(DatabaseConfigurationDto aDatabaseConfigurationDTO, QueryEntityMappingDto queryEntityMappingDto)
    {
        if (aDatabaseConfigurationDTO.QueryType != QueryTypes.Callable)
        {
            return;
        }

        // The parameter entity always starts with a no_of_rows_affected INTEGER column, followed
        // by one column per callable parameter. STRING parameters get 0 as the last argument and
        // all others get -1.
        List<ColumnMetadataDto> columns =
        [
            new ColumnMetadataDto("no_of_rows_affected", "INTEGER", "int", -1)
        ];

        columns.AddRange(aDatabaseConfigurationDTO.EntityPreviewColumnResult.CallableParameterList
            .Select(param => new ColumnMetadataDto(param.Name,
                param.DataType,
                param.SqlDataType,
                param.DataType == "STRING" ? 0 : -1)));

        List<ColumnMetadataDto> lsColumns = columns;

        string editorText = CallableQueryUtils.ParseAndGetCallableStatement(aDatabaseConfigurationDTO.Query);
        string lsEntityName = GetSanitizedEntityName(editorText);

        queryEntityMappingDto.EntityMappingDtoList.Add(new EntityMappingDto
        {
            EntityName = lsEntityName, TableName = lsEntityName, ColumnMetadata = lsColumns
        });
    }

    private static void AddResultSetMappingIfApplicable(DatabaseConfigurationDto aDatabaseConfigurationDTO, QueryEntityMappingDto queryEntityMappingDto)
    {
        List<ColumnMetadataDto> resultColumns = aDatabaseConfigurationDTO.EntityPreviewColumnResult.ColumnMetaDataList;
        // With no result columns there is no second entity, and a callable gets no association
        // name.
        if (resultColumns.Count == 0)
        {
            return;
        }

        // A non-callable query joins the entity names found in it with underscores, so orders and
        // customers give orders_customers.
        string editorText = aDatabaseConfigurationDTO.QueryType == QueryTypes.Callable
            ? CallableQueryUtils.ParseAndGetCallableStatement(aDatabaseConfigurationDTO.Query)
            : string.Join("_", EntityUtils.GetEntityName(aDatabaseConfigurationDTO.Query));

        string lsEntityName = GetSanitizedEntityName(editorText);

        if (aDatabaseConfigurationDTO.QueryType == QueryTypes.Callable)
        {
            // For a callable whose sanitized name is proc, this gives ResultSet_proc and the
            // association ResultSet_proc_proc.
            lsEntityName = "ResultSet_" + lsEntityName;
            queryEntityMappingDto.EntityAssociationName =
                lsEntityName + "_" + queryEntityMappingDto.EntityMappingDtoList[0].EntityName;
        }

        queryEntityMappingDto.EntityMappingDtoList.Add(new EntityMappingDto
        {
            EntityName = lsEntityName, TableName = lsEntityName, ColumnMetadata = resultColumns
        });
    }

    private static string GetSanitizedEntityName(string rawName)
    {
        string sanitizedName = EntityUtils.SanitizeNames(rawName);
        // An empty or blank sanitized name falls back to Entity, so the returned name is never
        // blank.
        return string.IsNullOrWhiteSpace(sanitizedName) ? "Entity" : sanitizedName;
    }
}
