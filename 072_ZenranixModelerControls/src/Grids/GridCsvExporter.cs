/*
 * Exports a sequence or a CSV table to a file the user picks in a save dialog. Both public export
 * methods go through DoExportCsvAsync and supply a writer delegate for the actual CSV output. That
 * method turns the input into a list, stops with an info dialog when the list is empty, and stops
 * silently when the dialog is cancelled. Otherwise it writes to a temp file and then moves it over
 * the chosen path. Failures during writing or moving are shown as a warning, logged, and not
 * rethrown.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CsvExport;
using Zenranix.Modeler.Utility.Logging;
using static Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.Controls.Grids
{
    [Service]
    internal class GridCsvExporter : IGridCsvExporter
    {
        private readonly IDialogs dialogs;
        private readonly ILogger logger;

        public GridCsvExporter(IDialogs dialogs)
        {
            this.dialogs = dialogs;
            logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// With no lineTransform, each item is exported as is, cast to object.
        /// </summary>
        public Task ExportCsvAsync<T>(
            IEnumerable<T> collection,
            string initialFileName,
            Func<T, object?>? lineTransform = null
        ) => DoExportCsvAsync(
            collection,
            initialFileName,
            CsvExporter.ExportAsync,
            lineTransform
        );

        /// <summary>
        /// The writer ignores the list built from the rows and writes dataTable directly. A false
        /// result becomes an exception, so a column mismatch reaches the same warning and cleanup
        /// path as an I/O error.
        /// </summary>
        public Task ExportTableAsync<T>(CsvExportTable<T> dataTable, string initialFileName
        ) => DoExportCsvAsync(
            dataTable,
            initialFileName,
            async (_, filePath) =>
            {
                if (!await CsvExporter.ExportTableAsync(dataTable, filePath).ConfigureAwait(false))
                {
                    throw new InvalidOperationException("Cannot export the table. Table column length mismatch.");
                }
            });

        private async Task DoExportCsvAsync<T>(
            IEnumerable<T> collection,
            string initialFileName,
            Func<List<object>, string, Task> performExport,
            Func<T, object?>? lineTransform = null)
        {
            // Thrown before the try block, so it reaches the caller instead of a dialog.
            if (string.IsNullOrEmpty(initialFileName))
            {
                throw new ArgumentException("initialFileName cannot be null or empty");
            }

            // The transform runs here, outside the try block, so its exceptions also reach the
            // caller.
            var lines = lineTransform == null
                ? collection.Cast<object>().ToList()
                : collection.Select(lineTransform).ToList();
            if (!lines.Any())
            {
                dialogs.Info((LocalizableString)"The table is empty. Please populate the table before exporting.");
                return;
            }

            var filePath =
                dialogs.SaveFile((LocalizableString)"Save CSV…", "CSV files (*.csv)|*.csv", initialFileName);
            // A cancelled dialog is expected to give an empty or null path; the export then ends
            // without a message.
            if (string.IsNullOrWhiteSpace(filePath))
            {
                 return;
            }

            // Stays empty until a temp file exists, which tells the catch block whether there is
            // anything to delete.
            string tmpFileName = string.Empty;
            try
            {
                // The exporter can fail while writing a file. Using a temp file prevents removing a file the user already has.
                tmpFileName = Path.GetTempFileName();
                await performExport(lines, tmpFileName).ConfigureAwait(false);
                // File.Move without an overwrite flag throws when the target exists, so any
                // existing file is deleted first.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                File.Move(tmpFileName, filePath);
            }
            catch (Exception ex)
            {
                dialogs.Warning(
                    Localizations.I18n("Failed to export '{0}'.", Path.GetFileName(filePath)),
                    Localizations.NotI18n(ex.Message)
                );
                logger.ErrorException("Failed to export " + filePath, ex);
                if (!string.IsNullOrEmpty(tmpFileName))
                {
                    // After a successful move the temp path is gone, so this only matters when the
                    // write or the move failed.
                    RemoveIncompleteFile(tmpFileName);
                }
            }
        }

        private void RemoveIncompleteFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception e)
            {
                // A cleanup failure is only logged, so the user sees only the warning for the
                // original error.
                logger.ErrorException("Could not remove incomplete file " + filePath, e);
            }
        }

        /// <summary>
        /// Uses hyphens and an underscore instead of colons and spaces, so the result can go into a
        /// file name and sorts in time order.
        /// </summary>
        public string GetCurrentTime() => DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
    }
}
