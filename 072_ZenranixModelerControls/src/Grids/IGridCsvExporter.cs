/*
 * Exports grid data as CSV asynchronously, starting from an initial file name. The data comes
 * either from a sequence with an optional per-item transform or from a prepared CsvExportTable.
 * GetCurrentTime returns the current time as a string.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility.CsvExport;

namespace Zenranix.Modeler.Controls.Grids
{
    public interface IGridCsvExporter
    {
        Task ExportCsvAsync<T>(IEnumerable<T> collection, string initialFileName, Func<T, Object> lineTransform = null);
        Task ExportTableAsync<T>(CsvExportTable<T> dataTable, string initialFileName);
        string GetCurrentTime();
    }
}
