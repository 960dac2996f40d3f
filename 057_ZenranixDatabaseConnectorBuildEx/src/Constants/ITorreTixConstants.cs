/*
 * Holds the exact strings used to label the custom activity and to find the connector module, its
 * Java actions and their parameters. All lookups against these names are ordinal string
 * comparisons, so a change here must match the Java action definitions exactly.
 */
namespace Zenranix.DatabaseConnector.BuildExtension.Constants
{
	public static class ITorreTixConstants
	{
		public const string ACTIVITY_CAPTION = "Query external database";

		public const string DATABASE_CONNECTOR_MODULE = "ExternalDatabaseConnector";

		/// <summary>
		/// Each Java action name is qualified by the module name, for comparison with
		/// QualifiedName.FullName in MxJavaAction.
		/// </summary>
		public const string JAVA_ACTION_TO_CALL_EXECUTE_QUERY = "ExternalDatabaseConnector.ExecuteQuery";
		public const string JAVA_ACTION_TO_CALL_EXECUTE_STATEMENT = "ExternalDatabaseConnector.ExecuteStatement";
		public const string JAVA_ACTION_TO_CALL_EXECUTE_CALLABLE_QUERY = "ExternalDatabaseConnector.ExecuteCallableQuery";
		public const string JAVA_ACTION_TO_CALL_EXECUTE_CALLABLE_STATEMENT = "ExternalDatabaseConnector.ExecuteCallableStatement";
		public const string JAVA_ACTION_TO_CALL_EXECUTE_CALLABLE = "ExternalDatabaseConnector.ExecuteCallable";

		/// <summary>
		/// These are matched to Java action parameter names with ==, so casing matters; note that
		/// "OutputEntity" is capitalised while the others are not.
		/// </summary>
		public const string PARAMETER_DB_DETAILS = "connectionDetails";
		public const string PARAMETER_SQL = "sql";
		public const string PARAMETER_QUERY_PARAMETERS = "queryParameters";
		public const string PARAMETER_OUTPUT_ENTITY = "OutputEntity";
		public const string PARAMETER_COLUMN_MAPPING = "columnMapping";
	}
}
