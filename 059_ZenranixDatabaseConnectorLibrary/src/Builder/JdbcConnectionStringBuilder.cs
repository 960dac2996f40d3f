/*
 * Builds a JDBC URL from a database configuration. A typed connection string passes through
 * unchanged. Otherwise a per-vendor builder, chosen by database type, forms the base URL from
 * server, port and database name. Oracle, MySQL, PostgreSQL and Snowflake then share a helper that
 * appends the DTO's connection-string properties as a query string. SQL Server appends them as
 * semicolon pairs instead. The Snowflake and MySQL/PostgreSQL builders first add entries to the
 * DTO's own property collection, so building changes the DTO.
 */
using System;
using System.Linq;
using Zenranix.DatabaseConnector.Library.Constants;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Library.Builder
{
    public static class JdbcConnectionStringBuilder
    {
        public static string BuildJDBCConnectionString(DatabaseConfigurationDto aDatabaseConfigurationDto)
        {
            // In connection-string mode nothing is assembled, and ConnectionStringProperties is
            // ignored.
            if (aDatabaseConfigurationDto.CurrentSelection == IMxConstants.CONNECTION_STRING)
            {
                return aDatabaseConfigurationDto.ConnectionString;
            }

            // Any other type, such as BYOD or MongoDB, throws NotSupportedException.
            return aDatabaseConfigurationDto.DatabaseType switch
            {
                DatabaseTypes.Oracle => BuildOracleConnectionString(aDatabaseConfigurationDto),
                DatabaseTypes.MSSQL => BuildSqlServerConnectionString(aDatabaseConfigurationDto),
                DatabaseTypes.PostgreSQL or DatabaseTypes.MySQL => BuildMysqlAndPostgresqlConnectionString(aDatabaseConfigurationDto),
                DatabaseTypes.Snowflake => BuildSnowflakeConnectionString(aDatabaseConfigurationDto),
                _ => throw new NotSupportedException()
            };
        }

        private static string BuildSnowflakeConnectionString(DatabaseConfigurationDto aDatabaseConfigurationDto)
        {
            var accountName = ConnectionStringParameters.GetSnowflakeAccountName(aDatabaseConfigurationDto.ServerName);
            var connectionString = $"jdbc:snowflake://{accountName}.snowflakecomputing.com/";
            // Port and database go in as query properties rather than path parts, and only in
            // connection-details mode.
            if (aDatabaseConfigurationDto.CurrentSelection == IMxConstants.CONNECTION_DETAILS)
            {
                aDatabaseConfigurationDto.ConnectionStringProperties.Add("port", aDatabaseConfigurationDto.Port);
                aDatabaseConfigurationDto.ConnectionStringProperties.Add("db", aDatabaseConfigurationDto.DatabaseName);
                var additionalConnectionProperties = aDatabaseConfigurationDto.AdditionalConnectionProperties;
                // Any non-empty additional property set is read by indexer for both the warehouse
                // key and the role key.
                if (additionalConnectionProperties.Count > 0)
                {
                    aDatabaseConfigurationDto.ConnectionStringProperties.Add("warehouse", additionalConnectionProperties[IAdditionalConnectionPropertyKeys.WAREHOUSE].Value);
                    aDatabaseConfigurationDto.ConnectionStringProperties.Add("role", additionalConnectionProperties[IAdditionalConnectionPropertyKeys.USER_ROLE].Value);
                }
            }

            return BuildConnectionStringWithParameter(connectionString, aDatabaseConfigurationDto);
        }

        private static string BuildOracleConnectionString(DatabaseConfigurationDto aDatabaseConfigurationDto)
        {
            // The scheme is the enum name lower-cased. Server host, port 1521 and database ORCL
            // give jdbc:oracle:thin:@//host:1521/ORCL.
            var connectionString = $"{IMxConstants.JDBC}{aDatabaseConfigurationDto.DatabaseType.ToString().ToLower()}:thin:@//" +
                                   $"{aDatabaseConfigurationDto.ServerName}:{aDatabaseConfigurationDto.Port}/{aDatabaseConfigurationDto.DatabaseName}";
            return BuildConnectionStringWithParameter(connectionString, aDatabaseConfigurationDto);
        }

        private static string BuildMysqlAndPostgresqlConnectionString(DatabaseConfigurationDto aDatabaseConfigurationDto)
        {
            var connectionString = $"{IMxConstants.JDBC}{aDatabaseConfigurationDto.DatabaseType.ToString().ToLower()}://{aDatabaseConfigurationDto.ServerName}:" +
                                   $"{aDatabaseConfigurationDto.Port}/{aDatabaseConfigurationDto.DatabaseName}";
            // Without SslMode, sslmode is left out. With it, the value is added as an sslmode
            // property for the helper below to place.
            if (aDatabaseConfigurationDto.AdditionalConnectionProperties.TryGetValue(IAdditionalConnectionPropertyKeys.SSL_MODE, out var sslModeProperty))
            {
                aDatabaseConfigurationDto.ConnectionStringProperties.Add("sslmode", sslModeProperty.Value);
            }

            return BuildConnectionStringWithParameter(connectionString, aDatabaseConfigurationDto);
        }

        private static string BuildSqlServerConnectionString(DatabaseConfigurationDto aDatabaseConfigurationDto)
        {
            var connectionString = $"{IMxConstants.JDBC}sqlserver://{aDatabaseConfigurationDto.ServerName}:" +
                                   $"{aDatabaseConfigurationDto.Port};databaseName={aDatabaseConfigurationDto.DatabaseName}";
            foreach (var kvp in aDatabaseConfigurationDto.ConnectionStringProperties)
            {
                connectionString = $"{connectionString};{kvp.Key}={kvp.Value}";
            }

            return connectionString;
        }

        private static string BuildConnectionStringWithParameter(string aConnectionString, DatabaseConfigurationDto aDatabaseConfigurationDto)
        {
            // The first property gets ? and each later one &, so a=1 and b=2 give base?a=1&b=2.
            // With no properties the base comes back unchanged. Keys and values are inserted
            // verbatim, in the collection's enumeration order.
            for (var i = 0; i < aDatabaseConfigurationDto.ConnectionStringProperties.Count; i++)
            {
                var connectionStringProperty = aDatabaseConfigurationDto.ConnectionStringProperties.ElementAt(i);
                aConnectionString = i == 0 ? $"{aConnectionString}?{connectionStringProperty.Key}={connectionStringProperty.Value}"
                    : $"{aConnectionString}&{connectionStringProperty.Key}={connectionStringProperty.Value}";
            }

            return aConnectionString;
        }
    }
}
