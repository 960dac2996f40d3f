/*
 * One query parameter: name, data type, test value, database-side name and SQL type, plus a null
 * flag.
 */
using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class QueryParameterDto
    {
        public bool IsNull { get; set; }

        public string Name { get; set; } = string.Empty;

        public string DataType { get; set; } = string.Empty;

        public string TestValue { get; set; } = string.Empty;

        public string DatabaseParameterName { get; set; } = string.Empty;

        public string SqlDataType { get; set; } = string.Empty;

        /// <summary>
        /// No initializer, so a new parameter has mode UNKNOWN, the enum's zero value.
        /// </summary>
        public CallableParameterModes ParameterMode { get; set; }
    }
}
