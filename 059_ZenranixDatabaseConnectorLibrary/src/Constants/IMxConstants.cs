/*
 * Shared literals for the connector: selection modes, resource and web paths, message texts,
 * keyword lists, dialog sizes, a version and routes. Most members are const, which the compiler
 * copies into every assembly that reads them, so a changed value reaches those callers only after
 * they are rebuilt. The static readonly path fields are computed when the type is initialized,
 * from const folder and file names declared further down.
 */
namespace Zenranix.DatabaseConnector.Library.Constants
{
    using System.IO;

    /// <summary>
    /// Constants live on a static class so they can be read as IMxConstants.NAME without an instance.
    /// </summary>
    public static class IMxConstants
    {
        /// <summary>
        /// The JDBC builder compares CurrentSelection against these two values. The first makes it
        /// return the typed string as is. The second makes Snowflake add port and db properties.
        /// </summary>
        public const string CONNECTION_STRING = "connectionString";
        public const string CONNECTION_DETAILS = "connectionDetails";
        public const string DATABASE_CONNECTOR_MODULE = "ExternalDatabaseConnector";
        public const string DATABASE_ICON_LIGHT_THEME = "Zenranix.DatabaseConnector.Extension.Resources.DatabaseDocumentIconLight.png";
        public const string DATABASE_ICON_DARK_THEME = "Zenranix.DatabaseConnector.Extension.Resources.DatabaseDocumentIconDark.png";
        /// <summary>
        /// Same text as the scheme the SQL Server builder writes as a literal; the builder does not
        /// read this constant.
        /// </summary>
        public const string DATABASE_SQLSERVER = "sqlserver";
        /// <summary>
        /// Written with literal backslashes, unlike the Path.Combine fields below, which use the
        /// current platform's separator.
        /// </summary>
        public const string EXTENSIONS_DBCONNECTOR = "\\extensions\\dbconnector";
        /// <summary>
        /// The trailing colon belongs to the prefix, and builders append the vendor name straight
        /// after it.
        /// </summary>
        public const string JDBC = "jdbc:";
        public const string APP_NOT_RUNNING_OR_MODULE_NOT_PRESENT_MESSAGE = "Make sure your application is running locally with the latest External Database Connector module included to test the connection and run queries.";
        /// <summary>
        /// The 100 seconds is only text in the message; this constant sets no timeout.
        /// </summary>
        public const string ADMIN_ACTION_REQUEST_TIMED_OUT_MESSAGE = "The request was canceled due to the configured HttpClient.Timeout of 100 seconds elapsing.";
        public const string MY_FIRST_MODULE = "MyFirstModule";

        /// <summary>
        /// Entries mix cases, such as currentUser and ZenranixObject, so whether currentuser
        /// matches depends on the comparison a caller uses. readonly fixes only the array
        /// reference, not its elements.
        /// </summary>
        public static readonly string[] RESERVED_KEYWORDS = new string[]
        {
            "_", "abstract", "assert", "boolean", "break", "byte", "case", "catch", "changedby",
            "changeddate", "char", "class", "con", "const", "context", "continue", "createddate", "currentUser",
            "default", "do", "double", "else", "empty", "enum", "extends", "false", "final", "finally", "float",
            "for", "goto", "guid", "id", "if", "implements", "import", "instanceof", "int", "interface", "long",
            "ZenranixObject", "native", "new", "null", "object", "owner", "package", "private", "protected", "public",
            "return", "short", "static", "strictfp", "submetaobjectname", "super", "switch", "synchronized", "this",
            "throw", "throws", "transient", "true", "try", "type", "void", "volatile", "while"
        };

        public static readonly string[] INVALID_CONNECTION_STRING_PROPERTY_MESSAGES = new string[]
        {
            "Option not supported",
            "Keyword not supported",
            "invalid connection string attribute",
            "Couldn't set"
        };

        public const int RESULT_RECORD_LIMIT = 100;
        public const string TRANSACTION_DESCRIPTION = "Started";
        /// <summary>
        /// These initializers read WEB_FOLDER and file names declared below. That works only
        /// because those are const; static readonly fields set in textual order would still be null
        /// here. On Windows the result is extensions\dbconnector\web\dummy.html.
        /// </summary>
        public static readonly string DUMMY_WEB_PATH = Path.Combine("extensions", "dbconnector", WEB_FOLDER, "dummy.html");
        public static readonly string WEB_PATH = Path.Combine("extensions", "dbconnector", WEB_FOLDER, DOCUMENT_WEB_FILE);
        /// <summary>
        /// Dialog heights by mode and alert state. Each alert variant is taller than the plain
        /// height for its mode, for example 738 against 665 for connection details.
        /// </summary>
        public const int CONNECTION_DIALOG_INITIAL_HEIGHT = 315;
        public const int CONNECTION_DIALOG_HEIGHT_WITH_ALERT_FAILURE_CONNECTION_DETAILS = 738;
        public const int CONNECTION_DIALOG_HEIGHT_WITH_ALERT_SUCCESS_CONNECTION_DETAILS = 705;
        public const int CONNECTION_DIALOG_HEIGHT_WITH_ALERT_FAILURE_CONNECTION_STRING = 770;
        public const int CONNECTION_DIALOG_HEIGHT_WITH_ALERT_SUCCESS_CONNECTION_STRING = 745;
        public const int CONNECTION_DIALOG_HEIGHT_FOR_CONNECTION_DETAILS = 665;
        public const int CONNECTION_DIALOG_HEIGHT_FOR_CONNECTION_STRING = 705;
        public const int CONNECTION_DIALOG_DEFAULT_MINIMUM_HEIGHT = 425;
        public const int CONNECTION_DIALOG_WIDTH = 800;

        public static readonly string CONNECTION_DIALOG_WIZARD_WEB_PATH = Path.Combine("extensions", "dbconnector", WEB_FOLDER, "wizard.html");
        public const string DOCUMENT_DEFAULT_NAME = "Database";
        public const string MODAL_DIALOG_TITLE = "Database Connection";
        public const string SINGLE_DATABASE_SOURCE_USERNAME = "DBUsername";
        public const string SINGLE_DATABASE_SOURCE = "DBSource";
        public const string SINGLE_DATABASE_SOURCE_PASSWORD = "DBPassword";
        public const string CONSTANT_NOT_AVAILABLE_TEXT = "(Not Available)";

        public static readonly string CUSTOM_ACTIVITY_WEB_PATH = Path.Combine("extensions", "dbconnector", WEB_FOLDER, ACTIVITY_WEB_FILE);

        /// <summary>
        /// Held as text, so ordering needs parsing: ordinal string comparison puts 10.0.0 before
        /// 5.3.0.
        /// </summary>
        public const string MIN_RUNTIME_MODULE_VERSION = "5.3.0";
        public const string RUNTIME_MODULE_VERSION_CONSTANT_NAME = "ExternalDatabaseConnector.ExternalDatabaseConnectorVersion";
        public const string GUID_FOR_HARDCODED_NULL_STRING = "903be4ca-ed8b-ddcb-a339-741c4088484a";
        /// <summary>
        /// Folder segment joined into every web path field above.
        /// </summary>
        public const string WEB_FOLDER = "web";
        public const string REACT_WEB_DIR_NAME = "web-react";
        public const string ACTIVITY_WEB_FILE = "custom-microflow-dialog.html";
        public const string DOCUMENT_WEB_FILE = "index.html";

        // Routes for React UI
        public const string CONN_WIZARD_ROUTE = "/connection-wizard";
        public const string CUSTOM_ACTIVITY_ROUTE = "/custom-activity";
        public const string DOCUMENT_ROUTE = "/edit-document";
    }
}
