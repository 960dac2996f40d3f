/*
 * Template contents for CSV, holding a single sheet.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter
{
    public interface ICSVTemplateContents : ITemplateContents
    {
        ICSVSheet Sheet { get; set; }
    }
}
