/*
 * String keys into a configuration's additional connection properties, compared as exact text
 * wherever they are looked up.
 */
namespace Zenranix.DatabaseConnector.Library.Constants
{
    public static class IAdditionalConnectionPropertyKeys
    {
        public const string BYOD_CLASS_NAMESPACE = "ByodQueryBasedNamespace";
        public const string DATABASE_PRODUCT_NAME = "DatabaseProductName";
        public const string IS_KEY_PAIR_AUTHENTICATION = "IsKeyPairAuthentication";
        public const string PRIVATE_KEY = "PrivateKey";
        public const string PASSPHRASE = "Passphrase";
        public const string SNOWFLAKE_APPLICATION_VALUE = "SNOWFLAKE_APPLICATION_PARAMETER_VALUE";
        /// <summary>
        /// The Snowflake builder reads USER_ROLE and WAREHOUSE by indexer whenever the additional
        /// properties are non-empty.
        /// </summary>
        public const string USER_ROLE = "UserRole";
        public const string WAREHOUSE = "Warehouse";

        public const string AUTHENTICATION_METHOD = "AuthenticationMethod";
        /// <summary>
        /// Looked up with TryGetValue, so a missing entry just omits sslmode from the URL.
        /// </summary>
        public const string SSL_MODE = "SslMode";
        public const string CLIENT_CERTIFICATE_IDENTIFIER = "ClientCertificateIdentifier";

        public const string SSL_AUTHENTICATION_METHOD = "SSL_AUTHENTICATION";
    }
}
