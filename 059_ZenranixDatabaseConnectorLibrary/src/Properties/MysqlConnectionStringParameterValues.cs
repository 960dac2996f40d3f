/*
 * Lazily builds one ResourceManager over this class's embedded resources and returns the same
 * instance on every later access; values are read through it.
 */
namespace Zenranix.DatabaseConnector.Library.Properties {
    /// <summary>
    ///   Resource class for MysqlConnectionStringParameterValues.resx: "keyword_value" mapped to the MySQL connection string value.
    /// </summary>
    internal class MysqlConnectionStringParameterValues {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name has to match the embedded resource's namespace-qualified name
                    // exactly, or resource lookups fail.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zenranix.DatabaseConnector.Library.Properties.MysqlConnectionStringParameterValues", typeof(MysqlConnectionStringParameterValues).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
