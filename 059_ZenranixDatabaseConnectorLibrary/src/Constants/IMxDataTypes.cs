/*
 * Upper-case data type names stored as strings; a match is exact unless the caller ignores case.
 */
namespace Zenranix.DatabaseConnector.Library.Constants
{
    public static class IMxDataTypes
    {
        public const string INTEGER = "INTEGER";
        public const string LONG = "LONG";
        public const string DECIMAL = "DECIMAL";
        public const string DATETIME = "DATETIME";
        public const string STRING = "STRING";
        public const string BOOLEAN = "BOOLEAN";
    }
}
