/*
 * Groups the first table mapping of a callable query as the output entity and the remaining
 * mappings as result-set entities.
 */
namespace Zenranix.DatabaseConnector.BuildExtension.DTO
{
	public class CallableColumnMapping
	{
		public ColumnMappingDto OutputEntity { get; set; } = new ColumnMappingDto();
		public List<ColumnMappingDto> ResultSetEntityList { get; set; } = new List<ColumnMappingDto>();
	}
}
