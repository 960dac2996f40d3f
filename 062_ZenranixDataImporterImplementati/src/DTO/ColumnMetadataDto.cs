using System.Collections.Generic;

namespace Zenranix.DataImporter.Implementations.DTO
{
    /// <summary>
    /// One column of a sheet and the attribute it maps to. ColumnSize -1 means no size given.
    /// </summary>
    public class ColumnMetadataDto
    {
        public string OriginalName { get; set; }
        public string AttributeName { get; set; }
        public string DataType { get; set; }
        public int ColumnSize { get; set; } = -1;
        public bool IsColumnDeleted { get; set; }
        public List<EnumerationValueDto> EnumerationValues { get; set; }
    }
}
