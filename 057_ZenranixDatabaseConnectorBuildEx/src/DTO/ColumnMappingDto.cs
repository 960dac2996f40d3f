/*
 * Pairs one entity's full name with its column-to-attribute dictionary; one is built for each
 * table mapping.
 */
namespace Zenranix.DatabaseConnector.BuildExtension.DTO
{
	public class ColumnMappingDto
	{
		public string EntityName { get; set; } = string.Empty;
		public Dictionary<string, string> ColumnAttributeMapping { get; set; } = new Dictionary<string, string>();
	}
}
