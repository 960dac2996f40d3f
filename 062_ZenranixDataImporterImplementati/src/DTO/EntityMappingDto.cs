using System.Collections.Generic;

namespace Zenranix.DataImporter.Implementations.DTO
{
    /// <summary>
    /// One sheet of a template: the entity it fills and how its columns map to attributes.
    /// </summary>
    public class EntityMappingDto
    {
        public string EntityName { get; set; }
        public bool IsPersistable { get; set; } = true;
        public bool IsEntityDeleted { get; set; }
        public bool IsDuplicate { get; set; }
        public ExcelMappingDto ExcelMapping { get; set; }
        public CsvMappingDto CsvMapping { get; set; }
        public List<ColumnMetadataDto> ColumnMetadata { get; set; } = new List<ColumnMetadataDto>();
        public DataImporterElementDTO DataImporterElement { get; set; }
    }
}
