/*
 * Lists the file kinds, each with the text it serializes to.
 */
using System.Runtime.Serialization;

namespace Zenranix.DataImporter.Implementations.Enums
{
    public enum FileTypeSupported
    {
        [EnumMember(Value = "EXCEL")] EXCEL,
        [EnumMember(Value = "CSV")] CSV,
        /// <summary>
        /// BLANK serializes to an empty string.
        /// </summary>
        [EnumMember(Value = "")] BLANK,
    }
}
