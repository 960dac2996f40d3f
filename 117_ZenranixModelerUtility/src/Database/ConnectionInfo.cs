using System;
using System.Data.Common;
using System.Text;
using Antlr.Runtime;
using System.IO;
using System.Collections;

namespace Zenranix.Modeler.Utility.Database
{
    /// <summary>
    /// Base class for all database connections.
    /// </summary>
    public abstract class ConnectionInfo
    {
        private readonly DatabaseType type;
        private readonly ParameterCollection parameters;

        /// <summary>
        /// Gets the database name.
        /// </summary>
        /// <value>The database name.</value>
        public abstract string DatabaseName { get; }

        /// <summary>
        /// Gets the database location.
        /// </summary>
        /// <value>The database location.</value>
        public abstract string Location { get; }


        public abstract DbConnection CreateConnection();

        /// <summary>
        /// Validates the parameters and returns a description of what is wrong, if parameters are not valid.
        /// </summary>
        /// <param name="error">If the parameters are invalid, is filled with a explanation of the error. Otherwise, this will be <c>null</c>.</param>
        /// <returns>True if the parameters are valid, otherwise false.</returns>
        public abstract bool ValidateParameters (ref string error);


        /// <summary>
        /// Tests the connection.
        /// </summary>
        /// <param name="failReason">If the connection could not be tested, will contain the reason. Otherwise, it will be <c>null</c>.</param>
        /// <returns>True if the connection could be tested without errors, otherwise false.</returns>
        public abstract bool TestConnection (ref string failReason);


        public abstract bool GetSchemaInfo (out SchemaInfoCollection schemaInfoCollection, ref string failReason);


        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionInfo"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        protected ConnectionInfo (DatabaseType type)
        {
            this.type = type;
            this.parameters = new ParameterCollection();
        }

        /// <summary>
        /// Gets the database type.
        /// </summary>
        /// <value>The type.</value>
        public DatabaseType Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// Gets the parameters for this connection info instance.
        /// </summary>
        /// <value>The parameters.</value>
        public ParameterCollection Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// Gets the connection string which can be used to connect to the database.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString
        {
            get
            {
                // Only parameters with a non-null value are written, in the order they were added.
                // An unset optional parameter is therefore left out entirely rather than written
                // as an empty value.
                var connectionString = new StringBuilder();

                foreach (var parameter in parameters)
                {
                    if (parameter.Value != null)
                    {
                        connectionString.Append(parameter.KeyName);
                        connectionString.Append("=");
                        // Values go through ToString, so a Boolean is written as True or False,
                        // and SetValues reads that back with Convert.ToBoolean.
                        connectionString.Append(EncodeConnectionStringValue(parameter.Value.ToString()));
                        connectionString.Append(";");
                    }
                }

                return connectionString.ToString();
            }
        }

        /// <summary>
        /// Quotes the value when it holds a single quote, double quote, '=' or ';', doubling any
        /// embedded double quotes. For example, a;b"c becomes "a;b""c". Values without these
        /// characters pass through unchanged, so leading or trailing spaces are not protected.
        /// </summary>
        private static string EncodeConnectionStringValue(string value)
        {
            if (value.Contains("'") || value.Contains("\"") || value.Contains("=") || value.Contains(";"))
            {
                value = string.Format("\"{0}\"", value.Replace("\"", "\"\""));
            }

            return value;
        }

        /// <summary>
        /// Gets a parameter value.
        /// </summary>
        /// <param name="keyName">Name of the parameter.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException">If the parameter is not present.</exception>
        public object GetValue (string keyName)
        {
            var info = Parameters.FindParameter(keyName);

            // Not found
            if (info == null)
                throw new System.ArgumentOutOfRangeException("keyName");

            return info.Value;
        }

        /// <summary>
        /// Gets the value of a boolean parameter.
        /// </summary>
        /// <param name="keyName">Name of the parameter.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException">If the parameter is not present.</exception>
        public bool GetBooleanValue (string keyName)
        {
            var o = GetValue(keyName);

            if (o == null)
                return false;

            // The cast throws if the stored value is not a bool. Parameter.CheckValue only lets
            // through a bool for Boolean parameters, so this cast fails only when the key names a
            // parameter of another type.
            return ((bool)o).CompareTo(true) == 0;
        }

        /// <summary>
        /// Returns defaultValue only when the parameter exists but has no value. An unknown key
        /// still throws from GetValue.
        /// </summary>
        public int GetIntegerValue (string keyName, int defaultValue)
        {
            var o = GetValue(keyName);

            if (o == null)
                return defaultValue;

            return (int)o;
        }

        /// <summary>
        /// Sets a parameter value.
        /// </summary>
        /// <param name="keyName">Name of the parameter.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">If the parameter is not present.</exception>
        public void SetValue (string keyName, object value)
        {
            var info = Parameters.FindParameter(keyName);

            // Not found
            if (info == null)
                throw new System.ArgumentOutOfRangeException("keyName");

            info.Value = value;
        }


        /// <summary>
        /// Sets the values inside this connection info from a connection string.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public void SetValues (string connectionString)
        {
            // Parse
            var lexer = new ConnectionStringLexer(new ANTLRStringStream(connectionString));
            var parser = new ConnectionStringParser(new CommonTokenStream(lexer));
            // The parser yields key/value pairs. Keys with no matching parameter are skipped
            // without error, and parameters absent from the string keep their current values.
            Hashtable table = parser.connectionString();

            // Set values
            foreach (string key in table.Keys)
            {
                var info = parameters.FindParameter(key);

                if (info != null)
                {
                    object value = table [key];

                    // Only Boolean and Int32 are converted. String and Enum values are stored as
                    // parsed, so an Enum value that is not one of the allowed values makes the
                    // Value setter throw.
                    switch (info.Type)
                    {
                        case ParameterType.Boolean:
                            value = System.Convert.ToBoolean(value);
                            break;
                        case ParameterType.Int32:
                            value = System.Convert.ToInt32(value);
                            break;
                    }

                    info.Value = value;
                }
            }
        }

        /// <summary>
        /// Converts the database info to a string which can be used when storing the info in settings.
        /// </summary>
        /// <returns></returns>
        public string ToSettingsString ()
        {
            // The format is "Type:connectionString". FromSettingsString splits only at the first
            // ':', so colons inside the connection string, such as in file paths, survive the
            // round trip.
            return type + ":" + ConnectionString;
        }

        /// <summary>
        /// Constructs the correct ConnectionInfo from a string which was created with ToSettingsString.
        /// </summary>
        /// <param name="settingsString">The settings string.</param>
        /// <returns></returns>
        public static ConnectionInfo FromSettingsString (string settingsString)
        {
            // The split is limited to two parts so that everything after the first ':' stays in
            // the connection string.
            string[] split = settingsString.Split(new char[] { ':' }, 2);

            if (split.Length != 2)
                throw new ArgumentException("Invalid settings string.");

            // Enum.Parse throws on an unknown type name. CreateDatabaseInfo throws
            // NotSupportedException for a DatabaseType value that has no case there.
            DatabaseType type = (DatabaseType)Enum.Parse(typeof(DatabaseType), split [0]);
            ConnectionInfo info = CreateDatabaseInfo(type);
            info.SetValues(split [1]);

            return info;
        }

        /// <summary>
        /// Creates the database info class for the specified database type.
        /// </summary>
        /// <param name="type">Database type.</param>
        public static ConnectionInfo CreateDatabaseInfo (DatabaseType type)
        {
            switch (type)
            {
                case DatabaseType.Progress:
                    return new ProgressInfo();
                case DatabaseType.SQLite:
                    return new SQLiteInfo();
                case DatabaseType.SQLServer2005:
                    return new SQLServer2005Info();
                default:
                    throw new NotSupportedException("The database type '" + type + "' is not (yet) supported.");
            }
        }
        
        /// <summary>
        /// Creates a connection info for the specified database file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public static ConnectionInfo CreateSQLiteInfo(string filePath)
        {
            // Fails early when the file does not exist. The FailIfMissing parameter also defaults
            // to true, so opening the connection would fail as well.
            if (!File.Exists(filePath))
                throw new FileNotFoundException("The specified file does not exist.", filePath);
            
            var connectionInfo = ConnectionInfo.CreateDatabaseInfo(DatabaseType.SQLite);
            connectionInfo.SetValue(SQLiteInfo.DataSourceKey, filePath);
            
            return connectionInfo;
        }
    }
}
