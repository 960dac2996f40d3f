/*
 * Carries user name, password, connection string, database type and extra properties for one
 * connection; every value is set once in the constructor without checks, so any may be null.
 */
using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    /// <summary>
    /// Connection part of a live preview request; read-only after construction, like MxDatabaseDto.
    /// </summary>
    public class DbConnectionDetailsDto
    {
        public string UserName { get; }

        public string Password { get; }

        public string ConnectionString { get; }

        public string DatabaseType { get; }

        public Dictionary<string, string> AdditionalProperties { get; }

        public DbConnectionDetailsDto(string userName, string password, string connectionString, string databaseType,
            Dictionary<string, string> additionalProperties)
        {
            UserName = userName;
            Password = password;
            ConnectionString = connectionString;
            DatabaseType = databaseType;
            // The dictionary is stored by reference, not copied, so later changes by the caller
            // show through here.
            AdditionalProperties = additionalProperties;
        }
    }
}
