/*
 * Lazily creates and then reuses one ResourceManager for the embedded resources named after this
 * class in its own assembly; lookups go through ResourceManager.
 */
namespace Zenranix.DatabaseConnector.Library.Properties {
    /// <summary>
    ///   Resource class for MssqlConnectionStringParameters.resx: JDBC property names mapped to SQL Server connection string keywords.
    /// </summary>
    internal class MssqlConnectionStringParameters {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the embedded resource's full name, namespace plus
                    // class name, or lookups fail.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zenranix.DatabaseConnector.Library.Properties.MssqlConnectionStringParameters", typeof(MssqlConnectionStringParameters).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
