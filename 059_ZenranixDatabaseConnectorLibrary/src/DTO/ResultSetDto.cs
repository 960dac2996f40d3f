/*
 * Columns plus rows of a result. ResultRecordCount is set on its own and is not computed from
 * RowDataList.
 */
using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class ResultSetDto
    {
        public int ResultRecordCount { get; set; }

        public IList<ColumnMetadataDto> ColumnMetaDataList { get; set; } = new List<ColumnMetadataDto>();

        public IList<RowDataDto> RowDataList { get; set; } = new List<RowDataDto>();
    }
}
