/*
 * Writes CSV files with invariant culture. ExportAsync writes records through CsvHelper's record
 * mapping. ExportTableAsync writes a CsvExportTable as one title line followed by one line per
 * table row.
 */
using System.Globalization;
using CsvHelper;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.CsvExport
{
    public static class CsvExporter
    {
        public static async Task ExportAsync<T>(IEnumerable<T> collection, string path)
        {
            // StreamWriter creates the file or overwrites an existing one at path.
            using var stream = new StreamWriter(path);
            using var writer = new CsvWriter(stream, CultureInfo.InvariantCulture);
    
            await writer.WriteRecordsAsync(collection)
                .ConfigureAwait(false);
        }
    
        public static async Task<bool> ExportTableAsync<T>(CsvExportTable<T> dataTable, string path)
        {
            // A ragged table returns false before the file is opened, so no file is created or
            // truncated.
            if (!dataTable.IsRectangular())
            {
                return false;
            }

            using var stream = new StreamWriter(path);
            using var writer = new CsvWriter(stream, CultureInfo.InvariantCulture);

            foreach (string title in dataTable.GetTitles())
            {
                writer.WriteField(title);
            }
            // Ends the header record so the data rows start on their own lines.
            await writer.NextRecordAsync().ConfigureAwait(false);

            foreach (IEnumerable<T> row in dataTable)
            {
                // Cells come out in the table's column order, matching the titles written above.
                foreach (T value in row)
                {
                    writer.WriteField(value);
                }
                await writer.NextRecordAsync().ConfigureAwait(false);
            }

            return true;
        }
    }
}
