using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    /// <summary>
    /// Value of one additional connection property and how it is stored (literal, constant or
    /// secret).
    /// </summary>
    public class AdditionalConnectionPropertyValue
    {
        public string Value { get; set; }

        public AdditionalConnectionPropertyValueTypes ValueType { get; set; }
    }
}
