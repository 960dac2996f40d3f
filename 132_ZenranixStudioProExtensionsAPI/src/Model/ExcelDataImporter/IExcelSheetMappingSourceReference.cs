/*
 * Mapping source reference that names an Excel sheet by qualified name; the property is get-only.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.Mappings;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter
{
    [CodeGeneration(ExcludeProperties = new string[] { "excelSheet" })]
    public interface IExcelSheetMappingSourceReference: IMappingSourceReference
    {
        IQualifiedName<IExcelSheet> ExcelSheet { get; }
    }
}
