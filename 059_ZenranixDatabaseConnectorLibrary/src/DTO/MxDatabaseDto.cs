/*
 * Pairs connection and query details, both set only by the constructor, which stores the arguments
 * as given, including null.
 */
namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class MxDatabaseDto
    {
        public DbConnectionDetailsDto ConnectionDetails { get; }

        public QueryDetailsDto QueryDetails { get; }

        public MxDatabaseDto(DbConnectionDetailsDto connectionDetails, QueryDetailsDto queryDetails)
        {
            ConnectionDetails = connectionDetails;
            QueryDetails = queryDetails;
        }
    }
}
