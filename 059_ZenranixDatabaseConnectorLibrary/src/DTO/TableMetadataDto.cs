/*
 * Table name, schema and columns; it implements ITableViewMetadata like ViewMetadataDto, with
 * empty defaults.
 */
using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class TableMetadataDto : ITableViewMetadata
    {
        public string Name { get; set; } = string.Empty;

        public IList<ColumnMetadataDto> ColumnMetaDataList { get; set; } = new List<ColumnMetadataDto>();

        public string SchemaName { get; set; } = string.Empty;
    }
}
