/*
 * Holds settings for a SQLite database file and connects through Microsoft.Data.Sqlite. The data
 * source is a must-specify file-name parameter, and FailIfMissing is hidden and must-specify with
 * value true, so both are written into every connection string; Password and UseUTF16Encoding
 * start null and are left out until set. GetSchemaInfo doesn't use a schema collection: GetColumns
 * lists tables and views from sqlite_master and reads the result columns of a schema-only SELECT *
 * on each. Every table goes into the single schema "main".
 */
using System;
using System.Text;
using Microsoft.Data.Sqlite;
using System.Data.Common;
using System.Data;

namespace Zenranix.Modeler.Utility.Database
{
    internal class SQLiteInfo : ConnectionInfo
    {
        /// <summary>
        /// The same key is used to register, look up and report the data source, and
        /// CreateSQLiteInfo uses it to set the file path.
        /// </summary>
        public static string DataSourceKey = "Data Source";
        
        internal SQLiteInfo()
            : base(DatabaseType.SQLite)
        {
            InitParameters();
        }

        private void InitParameters()
        {
            // The filter holds description and pattern pairs separated by '|', the format used by
            // file dialogs.
            Parameters.AddFileNameParameter(
                keyName       : DataSourceKey,
                name          : "Data source",
                category      : "Basic",
                description   : "The file name to open.",
                mustSpecify   : true,
                defaultValue  : "",
                defaultExtension : "db",
                fileFilter    : "SQLite Files (*.db)|*.db|All Files (*.*)|*.*"
            );
            
            Parameters.AddPasswordParameter(
                keyName       : "Password",
                name          : "Password",
                category      : "Advanced",
                description   : "The database encryption password.",
                mustSpecify   : false,
                defaultValue  : null,
                type          : ParameterType.String
            );
            
            Parameters.AddParameter(
                keyName       : "UseUTF16Encoding",
                name          : "Use UTF-16 encoding",
                category      : "Advanced",
                description   : "Use UTF-16 encoding instead of UTF-8 encoding, which is the default.",
                mustSpecify   : false,
                defaultValue  : false,
                type          : ParameterType.Boolean
            );
            
            // Hidden and must-specify, so the value starts true and CheckValue rejects any later
            // null; it is always written as "FailIfMissing=True;" unless set to false.
            Parameters.AddHiddenParameter(
                keyName       : "FailIfMissing",
                name          : "Fail if missing",
                category      : "Advanced",
                description   : "Throw an error if the database file does not exist?",
                mustSpecify   : true,
                defaultValue  : true,
                type          : ParameterType.Boolean
            );
        }
        
        /// <summary>
        /// Gets the database name.
        /// </summary>
        /// <value>The database name.</value>
        public override string DatabaseName
        {
            get
            {
                string database = (string)this.Parameters.FindParameter(DataSourceKey).Value;
                // Example: "C:\data\shop.db" gives "shop". The data source is must-specify and
                // never null; "" gives "".
                return System.IO.Path.GetFileNameWithoutExtension(database);
            }
        }

        /// <summary>
        /// Gets the database location.
        /// </summary>
        /// <value>The database location.</value>
        public override string Location
        {
            // The location is the data source path exactly as it was set.
            get { return (string)this.Parameters.FindParameter(DataSourceKey).Value; }
        }
        

        public override DbConnection CreateConnection()
        {
            return new SqliteConnection(ConnectionString);
        }
        
        /// <summary>
        /// Validates the parameters and returns a description of what is wrong, if parameters are not valid.
        /// </summary>
        /// <param name="error">If the parameters are invalid, is filled with a explanation of the error. Otherwise, this will be <c>null</c>.</param>
        /// <returns>True if the parameters are valid, otherwise false.</returns>
        public override bool ValidateParameters (ref string error)
        {
            // The message is built from the key, giving "Data Source cannot be empty." A
            // whitespace-only path counts as empty.
            if (((string)Parameters.FindParameter(DataSourceKey).Value).Trim() == "")
            {
                error = DataSourceKey + " cannot be empty.";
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
            // Only a SqliteException is turned into failReason and false; other exceptions
            // propagate.
            bool success = false;

            try
            {
                using (var conn = new SqliteConnection(ConnectionString))
                {
                    conn.Open();
                    conn.Close();

                    success = true;
                }
            }
            catch (SqliteException ex)
            {
                failReason = ex.Message;
            }
            
            return success;
        }
        
        public override bool GetSchemaInfo (out SchemaInfoCollection schemaInfoCollection, ref string failReason)
        {
            // "main" is SQLite's name for the primary database, and this method places every table
            // under it.
            const string defaultSchemaName = "main";
            bool success = false;
            
            schemaInfoCollection = new SchemaInfoCollection(DatabaseName, defaultSchemaName);
            
            try
            {
                using (var conn = new SqliteConnection(ConnectionString))
                {
                    conn.Open();
                    
                    var dataTable = GetColumns(conn);
                    
                    foreach (DataRow row in dataTable.Rows)
                    {
                        string schemaName = Convert.ToString(defaultSchemaName);
                        string tableName  = Convert.ToString(row["TABLE_NAME"]);
                        string columnName = Convert.ToString(row["COLUMN_NAME"]);
                        string typeName   = Convert.ToString(row["DATA_TYPE"]);
                        
                        var schemaInfo = schemaInfoCollection.FindOrCreateSchemaInfo(schemaName);
                        var tableInfo  = schemaInfo.FindOrCreateTableInfo(tableName);
                        
                        tableInfo.AddColumnInfo(new ColumnInfo(columnName, typeName));
                    }

                    conn.Close();
                    success = true;
                }
            }
            catch (SqliteException ex)
            {
                failReason = ex.Message;
            }
            
            return success;
        }
        
        private static DataTable GetColumns(SqliteConnection conn)
        {
            // sqlite_master lists the main database's objects; only the names of tables and views
            // are read.
            using (var comm = new SqliteCommand("select name from sqlite_master where type='table' or type='view'", conn))
            {
                var dataTable = new DataTable();
                
                dataTable.Columns.Add("TABLE_NAME", typeof (string));
                dataTable.Columns.Add("COLUMN_NAME", typeof (string));
                dataTable.Columns.Add("DATA_TYPE", typeof (string));

                // BeginLoadData suspends notifications and index upkeep while rows are added;
                // EndLoadData restores them and AcceptChanges then marks every row unchanged.
                dataTable.BeginLoadData();
                using (var reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string tableName = reader.GetString(0);
                        // The name is put in double quotes and any embedded quote is doubled, so
                        // unusual names still form one identifier. Example: my"tbl becomes
                        // "my""tbl".
                        using (var subComm = new SqliteCommand("select * from \"" + tableName.Replace("\"", "\"\"") + "\"", conn))
                        {
                            // SchemaOnly returns column metadata without reading rows, so each
                            // table adds one row per result column, in SELECT * order.
                            using (var subReader = subComm.ExecuteReader(CommandBehavior.SchemaOnly))
                            {
                                for (int i = 0; i < subReader.FieldCount; i++)
                                {
                                    var row = dataTable.NewRow();
                                    row["TABLE_NAME"] = tableName;
                                    row["COLUMN_NAME"] = subReader.GetName(i);
                                    row["DATA_TYPE"] = subReader.GetDataTypeName(i);
                                    dataTable.Rows.Add(row);
                                }
                            }
                        }
                    }
                }
                dataTable.EndLoadData();
                dataTable.AcceptChanges();
                
                return dataTable;
            }
        }
    }
}
