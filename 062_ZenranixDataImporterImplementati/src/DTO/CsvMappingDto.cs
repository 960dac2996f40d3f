/*
 * Plain data holder for a template's CSV settings, with the separator, quote and escape characters
 * kept as strings.
 */
namespace Zenranix.DataImporter.Implementations.DTO
{
    public class CsvMappingDto
    {
        public string Delimiter { get; set; }
        public string QuoteCharacter { get; set; }
        public string EscapeCharacter { get; set; }
        public bool AddHeaderRow { get; set; }
    }
}
