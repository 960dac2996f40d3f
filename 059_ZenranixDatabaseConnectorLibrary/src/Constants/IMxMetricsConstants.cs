/*
 * Names for metrics events and their property keys. Event values come in two styles: upper-case
 * DBC_ names that equal their field names, and lower-case dnl_connectors_ names that do not.
 * Property keys are lower-case snake_case.
 */
namespace Zenranix.DatabaseConnector.Library.Constants
{
    public static class IMxMetricsConstants
    {
        public const string DBC_OPENED = "DBC_OPENED";
        public const string DBC_CLOSED = "DBC_CLOSED";
        /// <summary>
        /// The value differs from the field name, so searching logs for DBC_CONNECT_CLICKED finds
        /// nothing.
        /// </summary>
        public const string DBC_CONNECT_CLICKED = "dnl_connectors_db_connect";
        public const string DNL_CONNECTORS_DB_CONFIG_SAVE = "dnl_connectors_db_config_save";
        public const string DBC_SEARCH_DATABASE = "DBC_SEARCH_DATABASE";
        public const string DBC_OPEN_TABLES = "DBC_OPEN_TABLES";
        public const string DBC_EXECUTE_QUERY_CLICKED = "DBC_EXECUTE_QUERY_CLICKED";
        public const string DBC_USE_RESPONSE_CLICKED = "DBC_USE_RESPONSE_CLICKED";
        public const string ENTITY_ADDED = "ENTITY_ADDED";
        public const string SOURCE = "source";
        public const string TYPE = "type";
        public const string CONNECTION_TYPE = "connection_type";
        public const string RESULT = "result";
        public const string REASON = "reason";
        public const string SUCCESS = "Success";
        public const string FAIL = "Fail";
        public const string DURATION = "duration";
        public const string ATTRIBUTE_COUNT = "attribute_count";
        public const string CORRELATION_ID = "correlation_id";
        public const string ERROR_TYPES = "error_types";
        public const string ORIGIN = "origin";
        public const string MENU_BAR = "Menu bar";

        public const string CONNECTION_STRING_PROPERTIES = "connection_string_properties";
        public const string UNRECOGNISED_CONNECTION_STRING_PROPERTIES = "unrecognised_connection_string_properties";
        /// <summary>
        /// Equals the common prefix of the upper-case event names, such as DBC_OPENED.
        /// </summary>
        public const string DBC = "DBC";
    }
}
