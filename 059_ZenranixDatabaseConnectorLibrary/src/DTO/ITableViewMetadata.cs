/*
 * Shared shape of table and view metadata, so both can be processed by one routine.
 */
using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public interface ITableViewMetadata
    {
        string SchemaName { get; set; }

        string Name { get; set; }

        IList<ColumnMetadataDto> ColumnMetaDataList { get; set; }
    }
}
