/*
 * Lazily builds one ResourceManager over the embedded resources named after this class and reuses
 * it on every later access; value lookups are made through it.
 */
namespace Zenranix.DatabaseConnector.Library.Properties {
    /// <summary>
    ///   Resource class for PostgresqlConnectionStringParameterValues.resx: "keyword_value" mapped to the PostgreSQL connection string value.
    /// </summary>
    internal class PostgresqlConnectionStringParameterValues {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name has to equal the embedded resource's namespace plus class name
                    // exactly, or resource lookups fail.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zenranix.DatabaseConnector.Library.Properties.PostgresqlConnectionStringParameterValues", typeof(PostgresqlConnectionStringParameterValues).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
