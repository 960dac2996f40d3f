/*
 * Creates the ResourceManager for this class's embedded resources on first access and keeps
 * returning that same instance afterwards; keyword lookups go through it.
 */
namespace Zenranix.DatabaseConnector.Library.Properties {
    /// <summary>
    ///   Resource class for PostgresqlConnectionStringParameters.resx: JDBC property names mapped to PostgreSQL connection string keywords.
    /// </summary>
    internal class PostgresqlConnectionStringParameters {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must be the embedded resource's full name, namespace plus
                    // class name, or any lookup fails.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zenranix.DatabaseConnector.Library.Properties.PostgresqlConnectionStringParameters", typeof(PostgresqlConnectionStringParameters).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
