/*
 * Plain data holder for a sheet name plus two integer row settings of an Excel mapping.
 */
namespace Zenranix.DataImporter.Implementations.DTO
{
    public class ExcelMappingDto
    {
        public string ExcelSheetName { get; set; }
        public int HeaderRowNo { get; set; }
        public int ReadDataFrom { get; set; }
    }
}
