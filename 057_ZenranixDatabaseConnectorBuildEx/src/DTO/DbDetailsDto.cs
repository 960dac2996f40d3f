/*
 * Holds a database connection's user, password, connection string, database type and extra
 * properties, defaulting to empty values rather than null.
 */
namespace Zenranix.DatabaseConnector.BuildExtension.DTO
{

	public class DbDetailsDto
	{
		public string UserName { get; set; } = string.Empty;
		public string Password { get; set; } = string.Empty;
		public string ConnectionString { get; set; } = string.Empty;
		public string DatabaseType { get; set; } = string.Empty;
		public Dictionary<string, string> AdditionalProperties { get; set; } = new Dictionary<string, string>();
	}
}
