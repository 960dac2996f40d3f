/*
 * Camel-case key strings. Several differ only in case from their counterparts in
 * IAdditionalConnectionPropertyKeys, for example passphrase versus Passphrase, so the two sets do
 * not match each other in case-sensitive lookups.
 */
namespace Zenranix.DatabaseConnector.Library.Constants
{
    public static class IMessageKeys
    {
        public const string JDBC_STRING = "jdbcString";
        public const string USERNAME = "userName";
        public const string PASSWORD = "password";
        public const string PRIVATEKEY = "privateKey";
        public const string PASSPHRASE = "passphrase";
        public const string CERTIFICATE_ID = "certificateId";
        public const string COUNT = "count";
        public const string DATABASE_NAME = "databaseName";
        public const string QUERY_NAME = "queryName";
        public const string TOTAL_COUNT = "totalCount";
        public const string ENTITY_NAME = "entityName";
        public const string ASSOCIATION_NAME = "associationName";
    }
}
