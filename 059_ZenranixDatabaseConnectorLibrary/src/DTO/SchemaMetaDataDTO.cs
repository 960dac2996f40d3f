/*
 * Settable implementation of ISchemaMetaData. The name starts empty and all four lists start
 * empty, so readers through the interface never see null unless a setter assigns it.
 */
using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class SchemaMetaDataDTO : ISchemaMetaData
    {
        public string Name { get; set; } = string.Empty;

        public IList<TableMetadataDto> TableMetaDataList { get; set; } = new List<TableMetadataDto>();

        public IList<ViewMetadataDto> ViewMetaDataList { get; set; } = new List<ViewMetadataDto>();

        public IList<ProcedureMetaDataDto> ProcedureMetaDataList { get; set; } = new List<ProcedureMetaDataDto>();

        public IList<FunctionMetaDataDto> FunctionMetaDataList { get; set; } = new List<FunctionMetaDataDto>();
    }
}
