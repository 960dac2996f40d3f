using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    /// <summary>
    /// One entity generated for a query: the result columns and the attributes mapped to them,
    /// with flags for changes against the entity already in the model.
    /// </summary>
    public class EntityMappingDto
    {
        public string EntityName { get; set; }

        public string TableName { get; set; }

        public List<ColumnMetadataDto> ColumnMetadata { get; set; } = new List<ColumnMetadataDto>();

        public List<AttributeMetadataDto> AttributeMetadata { get; set; } = new List<AttributeMetadataDto>();

        public bool IsPersistable { get; set; }

        public bool IsDataStructureChange { get; set; }

        public bool IsUpdateExistingEntity { get; set; }

        public bool IsEntityDeleted { get; set; }
    }
}
