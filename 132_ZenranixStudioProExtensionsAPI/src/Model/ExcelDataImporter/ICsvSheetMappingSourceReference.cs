/*
 * Mapping source reference that names a CSV sheet by qualified name; the property is get-only.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.Mappings;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter
{
    [CodeGeneration(ExcludeProperties = new string[] { "csvSheet" })]
    public interface ICsvSheetMappingSourceReference: IMappingSourceReference
    {
        IQualifiedName<ICSVSheet> CsvSheet { get; }
    }
}
