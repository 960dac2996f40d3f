/*
 * String constants naming data types, such as "Date and time" and "Hashed String". The values
 * contain spaces and mixed casing, so comparisons must match the value text and not the constant
 * names.
 */
namespace Zenranix.DataImporter.Implementations.Constants
{
    public static class DataTypeConstant
    {
        public const string BINARY = "Binary";

        public const string BOOLEAN = "Boolean";

        public const string DATE_AND_TIME = "Date and time";

        public const string DECIMAL = "Decimal";

        public const string ENUMERATION = "Enumeration";

        public const string HASHED_STRING = "Hashed String";

        public const string INTEGER = "Integer";

        public const string LONG = "Long";

        public const string STRING = "String";

    }
}
