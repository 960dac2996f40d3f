/*
 * Lazily creates and caches a ResourceManager for the embedded resources named after this class,
 * read from this class's assembly; entries are read through ResourceManager.
 */
namespace Zenranix.DatabaseConnector.Library.Properties {
    /// <summary>
    ///   Resource class for MysqlConnectionStringParameters.resx: JDBC property names mapped to MySQL connection string keywords.
    /// </summary>
    internal class MysqlConnectionStringParameters {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must be the embedded resource's full name, namespace plus
                    // class name, or lookups fail.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zenranix.DatabaseConnector.Library.Properties.MysqlConnectionStringParameters", typeof(MysqlConnectionStringParameters).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
