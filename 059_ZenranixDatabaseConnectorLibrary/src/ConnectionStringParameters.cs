/*
 * Turns a DatabaseConfigurationDto into a provider connection string. ConnectionString fills a
 * DbConnectionStringBuilder with the base keys for the chosen DatabaseType, then passes the DTO's
 * ConnectionStringProperties through AddConnectionStringProperties. That method maps each key and
 * value through per-database resource tables before adding them. The builder's keys are
 * case-insensitive and a later Add replaces an earlier one, so these mapped properties, applied
 * last, can override base keys such as Server or Port. Any type outside the five handled ones
 * throws an ArgumentException built from code E034 and the type.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Properties;
using Zenranix.DatabaseConnector.Library.Utilities;

namespace Zenranix.DatabaseConnector.Library
{
    /// <summary>
    /// This class is responsible for handling the different datbase parameters correctly
    /// for the database connections
    /// </summary>
    ///
    public static class ConnectionStringParameters
    {
        /// <summary>
        /// Builds the connection string for the configured database type.
        /// </summary>
        /// <returns>the correctly formatted connection string</returns>
        ///
        public static string ConnectionString(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            // Add goes through the builder's indexer, so adding a key that is already present
            // replaces its value, and adding a null value removes the key instead of writing an
            // empty entry.
            var connectionStringBuilder = new DbConnectionStringBuilder();
            var additionalProperties = aDatabaseConfigurationDTO.AdditionalConnectionProperties;
            switch (aDatabaseConfigurationDTO.DatabaseType)
            {
                case DatabaseTypes.MySQL:
                    // we need to instantiate a new dbconneciton string with default setting, in order to avoid the influence of additional setting in the default page.
                    connectionStringBuilder.ConnectionString = "";
                    // MySQL names the credentials Uid and Pwd; the other branches use User Id and
                    // Password, or user and password for Snowflake.
                    connectionStringBuilder.Add("Server", aDatabaseConfigurationDTO.ServerName);
                    connectionStringBuilder.Add("Port", aDatabaseConfigurationDTO.Port);
                    connectionStringBuilder.Add("Database", aDatabaseConfigurationDTO.DatabaseName);
                    connectionStringBuilder.Add("Uid", aDatabaseConfigurationDTO.UserName);
                    connectionStringBuilder.Add("Pwd", aDatabaseConfigurationDTO.Password);
                    // add a property to convert the invalid datetime 0000-00-00 00:00:00 into a valid value.
                    connectionStringBuilder.Add("convert zero datetime", "True");
                    break;
                case DatabaseTypes.Oracle:
                    // we need to instantiate a new dbconneciton string with default setting, in order to avoid the influence of additional setting in the default page.
                    connectionStringBuilder.ConnectionString = "";
                    // The empty interpolations add nothing, so host db1, port 1521 and service
                    // ORCL give
                    // (DESCRIPTION=(ADDRESS=(HOST=db1)(PROTOCOL=TCP)(PORT=1521))(CONNECT_DATA=(SERVICE_NAME=ORCL)))
                    // as the single Data Source value.
                    connectionStringBuilder.Add("Data Source", $"{""}" +
                                                                   $"(DESCRIPTION={""}" +
                                                                   $"(ADDRESS=(HOST={aDatabaseConfigurationDTO.ServerName})(PROTOCOL=TCP)(PORT={aDatabaseConfigurationDTO.Port}))" +
                                                                   $"(CONNECT_DATA=(SERVICE_NAME={aDatabaseConfigurationDTO.DatabaseName}))" +
                                                                   $"{""})");
                    connectionStringBuilder.Add("User Id", aDatabaseConfigurationDTO.UserName);
                    connectionStringBuilder.Add("Password", aDatabaseConfigurationDTO.Password);
                    break;
                case DatabaseTypes.PostgreSQL:
                    // we need to instantiate a new dbconneciton string with default setting, in order to avoid influence of additional settings in the default page.
                    connectionStringBuilder.ConnectionString = "";
                    connectionStringBuilder.Add("Server", aDatabaseConfigurationDTO.ServerName);
                    connectionStringBuilder.Add("Port", aDatabaseConfigurationDTO.Port);
                    connectionStringBuilder.Add("Database", aDatabaseConfigurationDTO.DatabaseName);
                    connectionStringBuilder.Add("User Id", aDatabaseConfigurationDTO.UserName);
                    connectionStringBuilder.Add("Password", aDatabaseConfigurationDTO.Password);
                    // Add ssl property
                    if (aDatabaseConfigurationDTO.CurrentSelection == "connectionDetails")
                    {
                        additionalProperties.TryGetValue("SslMode", out var sslProperty);
                        if (sslProperty != null)
                        {
                            var dict = new Dictionary<string, string>();
                            dict["sslmode"] = sslProperty.Value;
                            AddConnectionStringProperties(dict, aDatabaseConfigurationDTO.DatabaseType, connectionStringBuilder);
                        }
                    }
                    break;
                case DatabaseTypes.MSSQL:
                    // we need to instantiate a new dbconneciton string with default setting, in order to avoid influence of additional settings in the default page.
                    connectionStringBuilder.ConnectionString = "";
                    // SQL Server takes host and port in one comma-separated Server value, so db1
                    // and 1433 become Server=db1,1433 and there is no Port key.
                    connectionStringBuilder.Add("Server", $"{aDatabaseConfigurationDTO.ServerName},{aDatabaseConfigurationDTO.Port}");
                    connectionStringBuilder.Add("Database", aDatabaseConfigurationDTO.DatabaseName);
                    connectionStringBuilder.Add("User Id", aDatabaseConfigurationDTO.UserName);
                    connectionStringBuilder.Add("Password", aDatabaseConfigurationDTO.Password);
                    break;
                case DatabaseTypes.Snowflake:
                    // we need to instantiate a new dbconneciton string with default setting, in order to avoid influence of additional settings in the default page.
                    // https://docs.snowflake.com/en/developer-guide/snowflake-connector-net.html#connection-parameters-for-the-ado-net-driver
                    connectionStringBuilder.ConnectionString = "";
                    // For any other form the server field is used unchanged as the account, and no
                    // port, db, warehouse or role keys are added.
                    var accountName = aDatabaseConfigurationDTO.ServerName;
                    if (aDatabaseConfigurationDTO.CurrentSelection == "connectionDetails")
                    {
                        // For example, xy12345.eu-west-1.snowflakecomputing.com becomes account
                        // xy12345.eu-west-1.
                        accountName = GetSnowflakeAccountName(accountName);
                        connectionStringBuilder.Add("port", aDatabaseConfigurationDTO.Port);
                        // The database field may hold "db,warehouse"; with no comma databaseInfo
                        // has one element, and the field then supplies no warehouse.
                        var databaseInfo = GetSnowflakeDatabaseInfo(aDatabaseConfigurationDTO.DatabaseName);
                        connectionStringBuilder.Add("db", databaseInfo[0]);
                        additionalProperties.TryGetValue("Warehouse", out var warehouseProperty);
                        // An explicit Warehouse property wins over the comma part. With database
                        // SALES,WH1 and no Warehouse property the warehouse is WH1; with neither,
                        // it is null and the builder drops the key.
                        var warehouse = warehouseProperty?.Value  ?? (databaseInfo.Length > 1 ? databaseInfo[1] : null);
                        connectionStringBuilder.Add("warehouse", warehouse);
                        additionalProperties.TryGetValue("UserRole", out var roleProperty);
                        connectionStringBuilder.Add("role", roleProperty?.Value);
                    }
                    connectionStringBuilder.Add("account", accountName);
                    connectionStringBuilder.Add("user", aDatabaseConfigurationDTO.UserName);
                    // As with role, a missing property gives null, so no application key appears.
                    additionalProperties.TryGetValue("SNOWFLAKE_APPLICATION_PARAMETER_VALUE", out var applicationProperty);
                    connectionStringBuilder.Add("application", applicationProperty?.Value);
                    // Key-pair mode needs PrivateKey and Passphrase entries in the additional
                    // properties, and the indexer throws KeyNotFoundException if either is
                    // missing. In that mode the DTO password is not written.
                    if (IsKeyPairAuthentication(additionalProperties))
                    {
                        connectionStringBuilder.Add("authenticator", "snowflake_jwt");
                        connectionStringBuilder.Add("private_key", additionalProperties["PrivateKey"].Value);
                        connectionStringBuilder.Add("private_key_pwd", additionalProperties["Passphrase"].Value);
                    }
                    else
                    {
                        connectionStringBuilder.Add("password", aDatabaseConfigurationDTO.Password);
                    }
                    break;
                default:
                    // JoinWithComma drops null or blank parts, so the message is E034 followed by
                    // the type name.
                    throw new ArgumentException(MessageUtils.JoinWithComma("E034", aDatabaseConfigurationDTO.DatabaseType));
            }

            // Runs for all five types; an empty ConnectionStringProperties dictionary leaves only
            // the base keys.
            AddConnectionStringProperties(aDatabaseConfigurationDTO.ConnectionStringProperties, aDatabaseConfigurationDTO.DatabaseType, connectionStringBuilder);

            return connectionStringBuilder.ConnectionString;
        }

        /// <summary>
        /// Each key is first translated to the provider's name, then the value is looked up under
        /// that translated name. For MySQL, a property k=V whose key maps to m is searched as m_v,
        /// and when no value entry exists the original V is written under m.
        /// </summary>
        private static void AddConnectionStringProperties(Dictionary<string, string> aConnectionProperties, DatabaseTypes aDatabaseType, DbConnectionStringBuilder aBuilder)
        {
            foreach (var property in aConnectionProperties)
            {
                var csharpProperty = ReadConnectionCsharpParameter(property.Key, aDatabaseType);
                var csharpPropertyValue = ReadConnectionCsharpParameterValue(csharpProperty, property.Value, aDatabaseType);
                aBuilder.Add(csharpProperty, csharpPropertyValue ?? property.Value);
            }
        }

        /// <summary>
        /// Only the exact lowercase text true enables key-pair mode; True, TRUE or a missing entry
        /// all mean password login.
        /// </summary>
        public static Boolean IsKeyPairAuthentication(Dictionary<string, AdditionalConnectionPropertyValue> aAdditionalProperties)
        {
            aAdditionalProperties.TryGetValue("IsKeyPairAuthentication", out var currentValue);
            return currentValue != null && currentValue.Value == "true";
        }

        public static string GetSnowflakeAccountName(string aHost)
        {
            // The lazy group stops at the first dot that is followed by snowflakecomputing.com or
            // by the end of the text, matched case-insensitively. So abc. gives abc, while
            // abc.example.com or a host without a dot does not match and comes back unchanged.
            var match = Regex.Match(aHost, "^(.*?)\\.(?:snowflakecomputing\\.com)?$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                return aHost;
            }
            return match.Groups[1].Value;
        }

        /// <summary>
        /// Splits on every comma without trimming the parts; a value without commas yields a
        /// one-element array.
        /// </summary>
        public static string[] GetSnowflakeDatabaseInfo(string aInfo)
        {
            // The Warehouse can not be included in the hostname, add in database field when save as JDBC
            return aInfo.Split(',');
        }

        private static string ReadConnectionCsharpParameterValue(string aKey, string aValue, DatabaseTypes aDatabaseType)
        {
            // The lookup key is the translated parameter name, an underscore and the lowercased
            // value, so Require and require reach the same entry.
            aKey = aKey + "_" + aValue.ToLower();
            switch (aDatabaseType)
            {
                case DatabaseTypes.MySQL:
                    // IgnoreCase is set on the shared resource manager on every call, so it stays
                    // on for all later lookups through it.
                    MysqlConnectionStringParameterValues.ResourceManager.IgnoreCase = true;
                    return MysqlConnectionStringParameterValues.ResourceManager.GetString(aKey);

                case DatabaseTypes.PostgreSQL:
                    PostgresqlConnectionStringParameterValues.ResourceManager.IgnoreCase = true;
                    return PostgresqlConnectionStringParameterValues.ResourceManager.GetString(aKey);
                // These providers have no value tables; null makes the caller write the user's
                // value unchanged.
                case DatabaseTypes.Oracle:
                case DatabaseTypes.MSSQL:
                case DatabaseTypes.Snowflake:
                    return null;

                default:
                    throw new ArgumentException(MessageUtils.JoinWithComma("E034", aDatabaseType));
            }
        }

        /// <summary>
        /// GetString returns null for a key missing from the table, and the fallback then keeps the
        /// original property name.
        /// </summary>
        private static string ReadConnectionCsharpParameter(string aJavaProperty, DatabaseTypes aDatabaseType)
        {
            string csparameter = null;
            switch (aDatabaseType)
            {
                case DatabaseTypes.MySQL:
                    MysqlConnectionStringParameters.ResourceManager.IgnoreCase = true;
                    csparameter = MysqlConnectionStringParameters.ResourceManager.GetString(aJavaProperty);
                    break;

                case DatabaseTypes.Oracle:
                    OracleConnectionStringParameters.ResourceManager.IgnoreCase = true;
                    csparameter = OracleConnectionStringParameters.ResourceManager.GetString(aJavaProperty);
                    break;

                case DatabaseTypes.PostgreSQL:
                    PostgresqlConnectionStringParameters.ResourceManager.IgnoreCase = true;
                    csparameter = PostgresqlConnectionStringParameters.ResourceManager.GetString(aJavaProperty);
                    break;

                case DatabaseTypes.MSSQL:
                    MssqlConnectionStringParameters.ResourceManager.IgnoreCase = true;
                    csparameter = MssqlConnectionStringParameters.ResourceManager.GetString(aJavaProperty);
                    break;
                // Snowflake has no key table; csparameter is still null here, so the name is
                // returned as given.
                case DatabaseTypes.Snowflake:
                    return csparameter ?? aJavaProperty;

                default:
                    throw new ArgumentException(MessageUtils.JoinWithComma("E034", aDatabaseType));
            }

            return csparameter ?? aJavaProperty;
        }
    }
}
