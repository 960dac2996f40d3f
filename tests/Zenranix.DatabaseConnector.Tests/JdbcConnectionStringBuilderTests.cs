/*
 * Tests BuildJDBCConnectionString. It returns a typed connection string as given, or builds a JDBC
 * URL from server, port and database in each database's own syntax. Properties are appended in
 * that database's syntax, and database types with no URL format throw NotSupportedException.
 */
using System.Collections.Generic;
using Xunit;
using Zenranix.DatabaseConnector.Library.Builder;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Tests
{
    public class JdbcConnectionStringBuilderTests
    {
        /// <summary>
        /// "connectionDetails" makes the builder use the separate fields. No user or password is
        /// set, so the expected URLs carry no credentials.
        /// </summary>
        private static DatabaseConfigurationDto Details(DatabaseTypes aType, string aDatabase = "sales")
        {
            return new DatabaseConfigurationDto
            {
                DatabaseType = aType,
                CurrentSelection = "connectionDetails",
                ServerName = "db1",
                Port = "1234",
                DatabaseName = aDatabase
            };
        }

        /// <summary>
        /// Oracle uses //host:port/name. SQL Server puts databaseName after a semicolon. Snowflake
        /// adds the snowflakecomputing.com suffix to the server name and passes port and database
        /// as query parameters.
        /// </summary>
        [Theory]
        [InlineData(DatabaseTypes.Oracle, "jdbc:oracle:thin:@//db1:1234/sales")]
        [InlineData(DatabaseTypes.MySQL, "jdbc:mysql://db1:1234/sales")]
        [InlineData(DatabaseTypes.PostgreSQL, "jdbc:postgresql://db1:1234/sales")]
        [InlineData(DatabaseTypes.MSSQL, "jdbc:sqlserver://db1:1234;databaseName=sales")]
        [InlineData(DatabaseTypes.Snowflake, "jdbc:snowflake://db1.snowflakecomputing.com/?port=1234&db=sales")]
        public void ConnectionDetailsBecomeTheJdbcUrlOfEachDatabase(DatabaseTypes aType, string aExpected)
        {
            Assert.Equal(aExpected, JdbcConnectionStringBuilder.BuildJDBCConnectionString(Details(aType)));
        }

        [Fact]
        public void ConnectionPropertiesAreAppendedInTheSyntaxOfEachDatabase()
        {
            var postgres = Details(DatabaseTypes.PostgreSQL);
            postgres.ConnectionStringProperties.Add("connectTimeout", "10");
            postgres.AdditionalConnectionProperties.Add("SslMode", new AdditionalConnectionPropertyValue { Value = "require" });
            // Connection-string properties come before additional ones, joined by & after ?, and
            // the SslMode key is written as sslmode.
            Assert.Equal("jdbc:postgresql://db1:1234/sales?connectTimeout=10&sslmode=require",
                JdbcConnectionStringBuilder.BuildJDBCConnectionString(postgres));

            var sqlServer = Details(DatabaseTypes.MSSQL);
            sqlServer.ConnectionStringProperties.Add("encrypt", "true");
            sqlServer.ConnectionStringProperties.Add("loginTimeout", "5");
            // SQL Server separates every property with a semicolon, in insertion order.
            Assert.Equal("jdbc:sqlserver://db1:1234;databaseName=sales;encrypt=true;loginTimeout=5",
                JdbcConnectionStringBuilder.BuildJDBCConnectionString(sqlServer));

            var snowflake = Details(DatabaseTypes.Snowflake);
            // The server name already ends with the suffix, and the expected URL does not add it a
            // second time.
            snowflake.ServerName = "acme.snowflakecomputing.com";
            snowflake.AdditionalConnectionProperties.Add("Warehouse", new AdditionalConnectionPropertyValue { Value = "wh" });
            snowflake.AdditionalConnectionProperties.Add("UserRole", new AdditionalConnectionPropertyValue { Value = "analyst" });
            // Warehouse becomes warehouse and UserRole becomes role, both after port and db.
            Assert.Equal("jdbc:snowflake://acme.snowflakecomputing.com/?port=1234&db=sales&warehouse=wh&role=analyst",
                JdbcConnectionStringBuilder.BuildJDBCConnectionString(snowflake));
        }

        [Fact]
        public void TypedConnectionStringIsKeptAndUnsupportedDatabasesAreRefused()
        {
            // "connectionString" makes the builder return ConnectionString unchanged, ignoring the
            // separate fields.
            var typed = new DatabaseConfigurationDto
            {
                DatabaseType = DatabaseTypes.MySQL,
                CurrentSelection = "connectionString",
                ConnectionString = "jdbc:mysql://other:3306/x?useSSL=true"
            };
            Assert.Equal("jdbc:mysql://other:3306/x?useSSL=true", JdbcConnectionStringBuilder.BuildJDBCConnectionString(typed));

            // BYOD and MongoDB have no JDBC format here, so both throw.
            Assert.Throws<System.NotSupportedException>(() => JdbcConnectionStringBuilder.BuildJDBCConnectionString(Details(DatabaseTypes.BYOD)));
            Assert.Throws<System.NotSupportedException>(() => JdbcConnectionStringBuilder.BuildJDBCConnectionString(Details(DatabaseTypes.MongoDB)));
        }
    }
}
