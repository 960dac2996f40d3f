namespace Zenranix.DatabaseConnector.Library.Constants.Translation
{
    /// <summary>
    /// Represents the error codes used throughout the application for identifying various errors.
    /// These error codes are linked to specific error messages that provide detailed information about the error.
    /// </summary>
    public static class IErrorCode
    {
        /// <summary>
        /// Codes are not consecutive, so a new code must not reuse an existing value.
        /// </summary>
        public const string CONNECTION_FAILED = "E001";
        public const string QUERY_DOES_NOT_EXIST = "E002";
        public const string COULD_NOT_CONNECT_DATABASE = "E005";
        public const string COULD_NOT_FIND_QUERY = "E006";
        public const string SELECTED_ENTITY_NO_LONGER_EXIST = "E007";
        public const string ASSOCIATION_NAME_ALREADY_IN_USE = "E010";
        public const string QUERY_NAME_ALREADY_EXISTS = "E011";
        public const string ENTITY_NAME_ALREADY_IN_USE = "E015";
        public const string ENTITY_HAS_BEEN_CHANGED = "E016";
        public const string ENTITY_NO_LONGER_EXISTS = "E017";
        public const string ENTITY_ASSOCIATED_TO_QUERY_NOT_EXISTS = "E018";
        public const string ENTITY_NAME_IS_RESERVED_WORD = "E019";
        public const string JDBC_CONNECTION_STRING_INVALID = "E032";
        public const string MISSING_DATABASE_NAME = "E033";
        public const string DATABASE_NOT_SUPPORTED = "E034";
    }
}
