/*
 * Plain data holder pairing an enumeration value's name with its caption.
 */
namespace Zenranix.DataImporter.Implementations.DTO
{
    public class EnumerationValueDto
    {
        public string Name { get; set; }
        public string Caption { get; set; }
    }
}
