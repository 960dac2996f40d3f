/*
 * Excel mapping source. It selects a sheet through an IReference, gives the rows where the header
 * and the data start, and maps columns to attributes of one entity through an ordered list.
 */
using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Mappings;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter
{
    [CodeGeneration(ExcludeProperties = new string[] { "excelRootElement" })]
    public interface IExcelSheet : IMappingSource
    {
        IDataImporterElement ExcelRootElement { get; set; }
        IReference Reference { get; set; }
        // Both row positions are plain ints, and this interface does not fix whether rows count
        // from zero or from one.
        int HeaderRowStartsAt { get; set; }
        int DataRowStartsAt { get; set; }
        IQualifiedName<IEntity> Entity { get; set; }
        IReadOnlyList<IColumnAttributeMapping> GetColumnAttributeMappings();
        void AddColumnAttributeMapping(IColumnAttributeMapping columnAttributeMapping);
        void RemoveColumnAttributeMapping(IColumnAttributeMapping columnAttributeMapping);
        void InsertColumnAttributeMapping(int index, IColumnAttributeMapping columnAttributeMapping);
    }
}
