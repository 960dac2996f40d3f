namespace Zenranix.DatabaseConnector.Library.Constants.Translation
{
    /// <summary>
    /// Represents the error codes used throughout the application for identifying various error or success msg.
    /// These error codes are linked to specific error/ success messages that provide detailed information about the error or success.
    /// </summary>
    public static class IMessageCode
    {
        /// <summary>
        /// Singular and plural row messages have separate codes, e.g. ROW_RESULT and ROW_RESULTS.
        /// </summary>
        public const string CONNECTION_SUCCESSFUL = "M001";
        public const string QUERY_HAS_BEEN_SAVED = "M003";
        public const string QUERY_HAS_BEEN_DELETED = "M004";
        public const string ROW_RESULT = "M006";
        public const string ROW_RESULTS = "M007";
        public const string TOTAL_RESULT = "M008";
        public const string CONSTANTS_HAVE_BEEN_SAVED = "M009";
        public const string QUERY_SUCCESS_AFFECTED_ROW = "M015";
        public const string CONSTANT_MESSAGE_BASIC = "M017";
        public const string CONSTANT_MESSAGE_POSTGRES_SSL = "M018";
        public const string CONSTANT_MESSAGE_SNOWFLAKE_KEY_PAIR = "M019";
        public const string QUERY_SUCCESS_AFFECTED_ROWS = "M020";
        public const string CALLABLE_QUERY_SUCCESS_AFFECTED_ROW = "M021";
        public const string CALLABLE_QUERY_SUCCESS_AFFECTED_ROWS = "M022";
    }
}
