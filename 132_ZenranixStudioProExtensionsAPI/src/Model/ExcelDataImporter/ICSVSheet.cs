/*
 * CSV mapping source that describes how to read a file: its delimiter, quote and escape characters
 * (all held as strings) and whether a header row is present. It also maps columns to attributes of
 * one entity through an ordered list edited by Add, Remove and Insert.
 */
using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Mappings;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter
{
    [CodeGeneration(ExcludeProperties = new string[] { "csvRootElement" })]
    public interface ICSVSheet : IMappingSource
    {
        IDataImporterElement CsvRootElement { get; set; }
        string Delimiter { get; set; }
        string QuoteChar { get; set; }
        string EscapeChar { get; set; }
        bool HeaderIncluded { get; set; }
        IQualifiedName<IEntity> Entity { get; set; }
        IReadOnlyList<IColumnAttributeMapping> GetColumnAttributeMappings();
        void AddColumnAttributeMapping(IColumnAttributeMapping columnAttributeMapping);
        void RemoveColumnAttributeMapping(IColumnAttributeMapping columnAttributeMapping);
        void InsertColumnAttributeMapping(int index, IColumnAttributeMapping columnAttributeMapping);
    }
}
