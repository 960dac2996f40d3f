/*
 * Holds SQL Server connection settings and connects through SqlClient. Data Source, Database and
 * Integrated Security are must-specify, so they appear in every connection string; User ID,
 * Password and Encrypt start null and are left out until set. ValidateParameters allows no
 * credentials alongside integrated security. GetSchemaInfo first reads every primary-key column
 * from the catalog views into a map keyed by "schema.table", then reads the Columns schema
 * collection over the same open connection and marks each column found in that map as primary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;

namespace Zenranix.Modeler.Utility.Database
{
    internal class SQLServer2005Info : ConnectionInfo
    {
        internal SQLServer2005Info()
            : base(DatabaseType.SQLServer2005)
        {
            InitParameters();
        }

        private void InitParameters()
        {
            // The key name is written verbatim into the connection string. A value containing a
            // quote, '=' or ';' is wrapped in double quotes by EncodeConnectionStringValue;
            // "tcp:server, 1433" contains none, so it is written as is.
            Parameters.AddParameter(
                keyName       : "Data Source",
                name          : "Data source",
                category      : "Basic",
                description   : "The name or network address of the instance of SQL Server to which to connect. The port number can be specified after the server name: 'tcp:servername, portnumber'.",
                mustSpecify   : true,
                defaultValue  : "",
                type          : ParameterType.String
            );
            
            Parameters.AddParameter(
                keyName       : "Database",
                name          : "Database",
                category      : "Basic",
                description   : "The name of the database.",
                mustSpecify   : true,
                defaultValue  : "",
                type          : ParameterType.String
            );
            
            // Being must-specify, the value starts at true, so the connection string holds
            // "Integrated Security=True;" until it is changed.
            Parameters.AddParameter(
                keyName       : "Integrated Security",
                name          : "Use integrated security",
                category      : "Basic",
                description   : "When false, User ID and Password are specified in the connection. When true, the current Windows account credentials are used for authentication.",
                mustSpecify   : true,
                defaultValue  : true,
                type          : ParameterType.Boolean
            );
            
            Parameters.AddParameter(
                keyName       : "User ID",
                name          : "User ID",
                category      : "Basic",
                description   : "The SQL Server login account.",
                mustSpecify   : false,
                defaultValue  : null,
                type          : ParameterType.String
            );

            Parameters.AddPasswordParameter(
                keyName       : "Password",
                name          : "Password",
                category      : "Basic",
                description   : "The password for the SQL Server account logging on.",
                mustSpecify   : false,
                defaultValue  : null,
                type          : ParameterType.String
            );
            
            // Not must-specify, so the value starts null despite the false default, and Encrypt
            // stays out of the connection string until assigned.
            Parameters.AddParameter(
                keyName       : "Encrypt",
                name          : "Use SSL encryption",
                category      : "Basic",
                description   : "When true, SQL Server uses SSL encryption for all data sent between the client and server if the server has a certificate installed.",
                mustSpecify   : false,
                defaultValue  : false,
                type          : ParameterType.Boolean
            );
        }


        /// <summary>
        /// Gets the database name.
        /// </summary>
        /// <value>The database name.</value>
        public override string DatabaseName
        {
            get { return (string)Parameters.FindParameter("Database").Value; }
        }

        /// <summary>
        /// Gets the database location.
        /// </summary>
        /// <value>The database location.</value>
        public override string Location
        {
            get
            {
                string source = (string)Parameters.FindParameter("Data Source").Value;
                // Example: Data Source "srv\inst" and Database "Sales" give "Sales on srv\inst
                // (SQL Server 2005)".
                return string.Format("{0} on {1} (SQL Server 2005)", DatabaseName, source);
            }
        }


        public override DbConnection CreateConnection()
        {
            return new SqlConnection(ConnectionString);
        }
        
        /// <summary>
        /// Validates the parameters and returns a description of what is wrong, if parameters are not valid.
        /// </summary>
        /// <param name="error">If the parameters are invalid, is filled with a explanation of the error. Otherwise, this will be <c>null</c>.</param>
        /// <returns>True if the parameters are valid, otherwise false.</returns>
        public override bool ValidateParameters (ref string error)
        {
            // Checks run in order and return at the first failure, so only one message is
            // reported. Both values are must-specify strings and can't be null, so Trim is always
            // called on a string.
            if (((string)Parameters.FindParameter("Data Source").Value).Trim() == "")
            {
                error = "Data source cannot be empty.";
                return false;
            }
            
            if (((string)Parameters.FindParameter("Database").Value).Trim() == "")
            {
                error = "Database cannot be empty.";
                return false;
            }

            // Integrated Security is a must-specify Boolean and CheckValue only accepts an exact
            // bool for it, so this unboxing cast matches the stored type.
            bool   integratedSecurity = (bool)Parameters.FindParameter("Integrated Security").Value;
            string userName           = (string)Parameters.FindParameter("User ID").Value;
            string password           = (string)Parameters.FindParameter("Password").Value;

            // Only null counts as unset here: an empty-string User ID still fails with integrated
            // security on. With integrated security off, nothing requires a user or password to be
            // set.
            if (integratedSecurity && userName != null)
            {
                error = "User ID must be empty when using integrated security.";
                return false;
            }
            
            if (integratedSecurity && password != null)
            {
                error = "Password must be empty when using integrated security.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tests the connection.
        /// </summary>
        /// <param name="failReason">If the connection could not be tested, will contain the reason. Otherwise, it will be <c>null</c>.</param>
        /// <returns>True if the connection could be tested without errors, otherwise false.</returns>
        public override bool TestConnection (ref string failReason)
        {
            // success becomes true only after both Open and Close succeed; a SqlException fills
            // failReason and gives false, and other exceptions are not caught.
            bool success = false;

            try
            {
                using (var conn = new SqlConnection(ConnectionString))
                {
                    conn.Open();
                    conn.Close();

                    success = true;
                }
            }
            catch (SqlException ex)
            {
                failReason = ex.Message;
            }
            
            return success;
        }

        public override bool GetSchemaInfo(out SchemaInfoCollection schemaInfoCollection, ref string failReason)
        {
            // The collection is created before the try, so the out parameter is assigned even when
            // connecting fails.
            const string defaultSchemaName = "dbo";
            bool         success           = false;
            
            schemaInfoCollection = new SchemaInfoCollection(DatabaseName, defaultSchemaName);
            
            try
            {
                using (var conn = new SqlConnection(ConnectionString))
                {
                    conn.Open();
                
                    // Keys are read first, and GetPrimaryKeys disposes its reader before GetSchema
                    // runs its own query on the same connection.
                    var primaryKeys = GetPrimaryKeys(conn);
                    var dataTable   = conn.GetSchema("Columns");
                    
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // SqlClient's Columns collection names its fields TABLE_SCHEMA and
                        // DATA_TYPE, not ODBC's TABLE_SCHEM and TYPE_NAME.
                        string schemaName = Convert.ToString(row["TABLE_SCHEMA"]);
                        string tableName  = Convert.ToString(row["TABLE_NAME"]);
                        string columnName = Convert.ToString(row["COLUMN_NAME"]);
                        string typeName   = Convert.ToString(row["DATA_TYPE"]);
                        // Keys are matched by schema and table name, with exact case. A
                        // difference in case means no match.
                        string keyName    = schemaName + "." + tableName;
                        // The column is also found by an exact List.Contains. Example: the map
                        // holds "dbo.Orders" with ["OrderId"]; row dbo, Orders, OrderId gives
                        // true, and row dbo, Orders, CustomerId gives false.
                        bool   isPrimary  = primaryKeys.ContainsKey(keyName) && primaryKeys[keyName].Contains(columnName);
                        
                        var schemaInfo = schemaInfoCollection.FindOrCreateSchemaInfo(schemaName);
                        var tableInfo  = schemaInfo.FindOrCreateTableInfo(tableName);
                        
                        tableInfo.AddColumnInfo(new ColumnInfo(columnName, typeName, isPrimary));
                    }
                    
                    conn.Close();
                    success = true;
                }
            }
            catch (SqlException ex)
            {
                failReason = ex.Message;
            }
            
            return success;
        }

        /// <summary>
        /// Maps "schema.table" to the key columns of that table's primary key; a composite key
        /// gives several names in one list.
        /// </summary>
        private Dictionary<string, List<string>> GetPrimaryKeys(SqlConnection conn)
        {
            var keys         = new Dictionary<string, List<string>>();
            // OBJECT_NAME returns names without the schema, so the schema is read separately and
            // the dictionary is keyed by schema and table name.
            string commStr   = "SELECT OBJECT_NAME(ic.object_id) AS TableName, COL_NAME(ic.object_id,ic.column_id) AS ColumnName, SCHEMA_NAME(OBJECTPROPERTY(ic.object_id, 'SchemaId')) AS SchemaName" + "\r\n" +
                               "FROM sys.indexes AS i" + "\r\n" +
                               "INNER JOIN sys.index_columns AS ic ON i.object_id = ic.object_id AND i.index_id = ic.index_id" + "\r\n" +
                               "WHERE i.is_primary_key = 1";

            using (var comm = conn.CreateCommand())
            {
                comm.CommandType = CommandType.Text;
                comm.CommandText = commStr;
                
                using (var reader = comm.ExecuteReader())
                {
                    while(reader.Read())
                    {
                        // Ordinals follow the SELECT list: 2 is the schema, 0 the table, 1 the
                        // column. Example: "dbo" and "Orders" give "dbo.Orders", the same form
                        // GetSchemaInfo builds.
                        string tableName = reader.GetString(2) + "." + reader.GetString(0);
                        string columnName = reader.GetString(1);
                        
                        // The first key column of a table creates its list and later columns of a
                        // composite key are appended, in the order the reader returns them; the
                        // query has no ORDER BY.
                        if (!keys.ContainsKey(tableName))
                            keys[tableName] = new List<string>();

                        // Add the primary key column to the table
                        keys[tableName].Add(columnName);
                    }
                }
            }
            
            return keys;
        }
    }
}
