/*
 * Database kinds. The JDBC builder handles the first five and throws for the rest.
 */
namespace Zenranix.DatabaseConnector.Library.Enums
{
    public enum DatabaseTypes
    {
        /// <summary>
        /// Oracle, MySQL and PostgreSQL names are lower-cased into JDBC URLs, so renaming them
        /// changes those URLs.
        /// </summary>
        Oracle,
        MySQL,
        MSSQL,
        PostgreSQL,
        Snowflake,
        BYOD,
        MongoDB,
        UnSupportedDatabase
    }
}
