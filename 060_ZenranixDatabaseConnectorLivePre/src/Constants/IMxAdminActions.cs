/*
 * Names of the runtime preview admin actions and the key their input goes under. The consumers
 * here pass the same literal values and add the preview_ prefix themselves.
 */
namespace Zenranix.DatabaseConnector.LivePreview.Constants;

public static class IMxAdminActions
{
    // Common input params name for all admin actions.
    public const string PREFIX = "preview_";
    public const string INPUT_PARAMS = "input_params";
    public const string TEST_CONNECTION = "TestConnection";
    public const string GET_SCHEMA_INFO = "GetSchemaInfo";
    public const string EXECUTE_QUERY = "ExecuteSelect";
    public const string EXECUTE_STATEMENT = "ExecuteDML";
    public const string EXECUTE_CALLABLE = "ExecuteCallable";
    public const string CHECK_ADMIN_ACTION = "CheckAdminAction";
}
