/*
 * Creates one ResourceManager for this class's embedded resources on first access and returns the
 * same instance on later accesses; lookups go through it.
 */
namespace Zenranix.DatabaseConnector.Library.Properties {
    /// <summary>
    ///   Resource class for OracleConnectionStringParameters.resx: JDBC property names mapped to Oracle connection string keywords.
    /// </summary>
    internal class OracleConnectionStringParameters {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the namespace-qualified resource name of the
                    // embedded file, or lookups fail.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zenranix.DatabaseConnector.Library.Properties.OracleConnectionStringParameters", typeof(OracleConnectionStringParameters).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
