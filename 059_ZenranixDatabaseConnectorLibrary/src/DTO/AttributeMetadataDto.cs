using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    /// <summary>
    /// An attribute of a mapped entity; columnName keeps the column it maps to when Name was
    /// changed.
    /// </summary>
    public class AttributeMetadataDto
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string columnName { get; set; }

        public AttributeStatus attributeStatus { get; set; }
    }
}
