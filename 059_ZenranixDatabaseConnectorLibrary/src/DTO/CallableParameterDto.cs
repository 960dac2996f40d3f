using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    /// <summary>
    /// One parameter of a stored procedure or function.
    /// </summary>
    public class CallableParameterDto
    {
        public string Name { get; set; }

        public string DataType { get; set; }

        public string SqlDataType { get; set; }

        public CallableParameterModes ParameterMode { get; set; }
    }
}
