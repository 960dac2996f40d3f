/*
 * Read-only view of a schema's name and its tables, views, procedures and functions.
 * SchemaMetaDataDTO implements it with setters.
 */
using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public interface ISchemaMetaData
    {
        string Name { get; }

        IList<TableMetadataDto> TableMetaDataList { get; }

        IList<ViewMetadataDto> ViewMetaDataList { get; }

        IList<ProcedureMetaDataDto> ProcedureMetaDataList { get; }

        IList<FunctionMetaDataDto> FunctionMetaDataList { get; }
    }
}
