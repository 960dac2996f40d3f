/*
 * Holds Progress OpenEdge connection settings and connects through ODBC. The constructor registers
 * six parameters in the Basic category; only DSN is must-specify, so the others start null and
 * stay out of the connection string until set. DatabaseName and Location build display text from
 * these values and fall back to DSN when DB or HOST is missing. TestConnection and GetSchemaInfo
 * each open a new OdbcConnection from ConnectionString and report an OdbcException through
 * failReason instead of throwing; other exception types are not caught.
 */
using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Data;

namespace Zenranix.Modeler.Utility.Database
{
    internal class ProgressInfo : ConnectionInfo
    {
        internal ProgressInfo () 
            : base(DatabaseType.Progress)
        {
            // Parameters must be registered here, because the base class's GetValue and SetValue
            // throw for unregistered keys and SetValues skips them.
            InitParameters();
        }

        private void InitParameters()
        {
            // DSN is must-specify with default "", so its value can't be null; ValidateParameters
            // and Location rely on that.
            this.Parameters.AddParameter(
                keyName       : "DSN",
                name          : "Data source name",
                category      : "Basic",
                description   : "A string that identifies a Progress data source configuration in the system information.",
                mustSpecify   : true,
                defaultValue  : "",
                type          : ParameterType.String
            );
            
            this.Parameters.AddParameter(
                keyName       : "HOST",
                name          : "Host name",
                category      : "Basic",
                description   : "The name of the system where the database is stored.",
                mustSpecify   : false,
                defaultValue  : null,
                type          : ParameterType.String
            );
            
            // PORT is a String parameter, so SetValues applies no conversion; Location appends
            // whatever string is stored after a colon.
            this.Parameters.AddParameter(
                keyName       : "PORT",
                name          : "Port number",
                category      : "Basic",
                description   : "The system port number setup for the database listener process.",
                mustSpecify   : false,
                defaultValue  : null,
                type          : ParameterType.String
            );
            
            this.Parameters.AddParameter(
                keyName       : "DB",
                name          : "Database",
                category      : "Basic",
                description   : "The name of database to which you want to connect.",
                mustSpecify   : false,
                defaultValue  : null,
                type          : ParameterType.String
            );

            this.Parameters.AddParameter(
                keyName       : "UID",
                name          : "Logon ID",
                category      : "Basic",
                description   : "The default logon ID (user name) used to connect to your Progress database. A logon ID is required only if security is enabled on your database. If so, contact your system administrator to get your logon ID. This ID is case-sensitive.",
                mustSpecify   : false,
                defaultValue  : null,
                type          : ParameterType.String
            );

            // The password only differs by its IsPassword flag; ConnectionString writes it like
            // any other non-null value.
            this.Parameters.AddPasswordParameter(
                keyName       : "PWD",
                name          : "Password",
                category      : "Basic",
                description   : "A case-sensitive password.",
                mustSpecify   : false,
                defaultValue  : null,
                type          : ParameterType.String
            );
        }
        

        /// <summary>
        /// Gets the name of the database.
        /// </summary>
        /// <value>The name of the database.</value>
        public override string DatabaseName
        {
            get
            {
                // DB and DSN are registered in the constructor, so FindParameter finds both.
                // Example: DB null and DSN "sales" gives "sales"; DB "orders" gives "orders".
                var db = this.Parameters.FindParameter("DB");

                if (db.Value != null)
                    return (string)db.Value;

                return (string)this.Parameters.FindParameter("DSN").Value;
            }
        }
        
        /// <summary>
        /// Gets the database location.
        /// </summary>
        /// <value>The database location.</value>
        public override string Location
        {
            // Example: DSN "sales", HOST "dbhost", PORT "5000", DB null gives "sales on
            // dbhost:5000 (Progress OpenEdge)". With HOST null the port is ignored even when set
            // and DSN is shown as the host: "sales on sales (Progress OpenEdge)".
            get
            {
                // Get the host name
                string hostName = (string)this.Parameters.FindParameter("DSN").Value;

                var hostNameParameter = this.Parameters.FindParameter("HOST");
                var portParameter     = this.Parameters.FindParameter("PORT");

                if (hostNameParameter.Value != null)
                {
                    hostName = (string)hostNameParameter.Value;

                    if (portParameter.Value != null)
                        hostName += ":" + portParameter.Value;
                }
                
                return string.Format("{0} on {1} (Progress OpenEdge)", this.DatabaseName, hostName);
            }
        }


        /// <summary>
        /// The connection is returned unopened; opening and disposing it is up to the caller.
        /// </summary>
        public override DbConnection CreateConnection()
        {
            return new OdbcConnection(ConnectionString);
        }

        /// <summary>
        /// Validates the parameters and returns a description of what is wrong, if parameters are not valid.
        /// </summary>
        /// <param name="error">If the parameters are invalid, is filled with a explanation of the error. Otherwise, this will be <c>null</c>.</param>
        /// <returns>True if the parameters are valid, otherwise false.</returns>
        public override bool ValidateParameters (ref string error)
        {
            // Only DSN is checked, and a whitespace-only name counts as empty. On success error is
            // left as it was passed in.
            if (((string)this.Parameters.FindParameter("DSN").Value).Trim() == "")
            {
                error = "Data source name cannot be empty.";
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
            // success becomes true only after both Open and Close succeed; on an OdbcException
            // failReason receives the message and false is returned.
            bool success = false;

            try
            {
                using (var conn = new OdbcConnection(ConnectionString))
                {
                    conn.Open();
                    conn.Close();

                    success = true;
                }
            }
            catch (OdbcException ex)
            {
                failReason = ex.Message;
            }
            
            return success;
        }

        public override bool GetSchemaInfo (out SchemaInfoCollection schemaInfoCollection, ref string failReason)
        {
            // The collection is created before the try, so the out parameter is always assigned,
            // even when the connection fails; it may then be empty or partly filled.
            const string defaultSchemaName = "pub";
            bool success = false;
            
            schemaInfoCollection = new SchemaInfoCollection(this.DatabaseName, defaultSchemaName);
            
            try
            {
                using (var conn = new OdbcConnection(ConnectionString))
                {
                    conn.Open();
                
                    // The ODBC Columns schema collection has one row per column, with ODBC's
                    // column names TABLE_SCHEM and TYPE_NAME.
                    var dataTable = conn.GetSchema("Columns");
                    
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // Convert.ToString turns DBNull into "", so a column with no schema lands
                        // in a schema named "".
                        string schemaName = Convert.ToString(row["TABLE_SCHEM"]);
                        string tableName  = Convert.ToString(row["TABLE_NAME"]);
                        string columnName = Convert.ToString(row["COLUMN_NAME"]);
                        string typeName   = Convert.ToString(row["TYPE_NAME"]);

                        // Schema and table lookups ignore case, so names differing only in case
                        // merge into one entry. No primary-key information is read for this
                        // database.
                        var schemaInfo = schemaInfoCollection.FindOrCreateSchemaInfo(schemaName);
                        var tableInfo  = schemaInfo.FindOrCreateTableInfo(tableName);
                        
                        tableInfo.AddColumnInfo(new ColumnInfo(columnName, typeName));
                    }
                    
                    conn.Close();
                    success = true;
                }
            }
            catch (OdbcException ex)
            {
                failReason = ex.Message;
            }
            
            return success;
        }
    }
}
