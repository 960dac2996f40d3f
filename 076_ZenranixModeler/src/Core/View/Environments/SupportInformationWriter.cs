/*
 * Packages support text and the application's logs into a zip archive saved in a folder the user
 * picks. It builds a timestamped staging folder under the temp directory, copies the logs into it
 * when a location is known, and writes the text file. It then prompts for a target folder and zips
 * the whole staging folder under the same name plus ".zip". Any exception along the way is
 * reported through an error dialog, not passed to the caller.
 */
using System;
using System.IO;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Core.View.Environments
{
    [Service]
    internal class SupportInformationWriter : ISupportInformationWriter
    {
        private readonly IFileSystem fileSystem;
        private readonly IDialogs dialogs;
        private readonly ILogManager logManager;
        private readonly IFileArchiveFactory fileArchiveFactory;

        public SupportInformationWriter(IFileSystem fileSystem, IDialogs dialogs, ILogManager logManager, IFileArchiveFactory fileArchiveFactory)
        {
            this.fileSystem = fileSystem;
            this.dialogs = dialogs;
            this.logManager = logManager;
            this.fileArchiveFactory = fileArchiveFactory;
        }

        public void SaveToDisk(string text)
        {
            try
            {
                var tempPath = Path.GetTempPath();
                // The yyyyMMdd_HHmmss pattern gives second resolution, and the same name is reused
                // for the archive.
                var folderName = $"Support_Information_{DateTime.Now:yyyyMMdd_HHmmss}";
                var folderPath = Path.Combine(tempPath, folderName);
                fileSystem.CreateDirectory(folderPath);

                var informationFilePath = Path.Combine(folderPath, "system_information.txt");
                var logsLocation = logManager.GetLogsLocation();
                // With no logs location, the archive holds only the text file.
                if (!string.IsNullOrEmpty(logsLocation))
                {
                    var logsFolderPath = Path.Combine(folderPath, "logs");
                    fileSystem.CreateDirectory(logsFolderPath);
                    fileSystem.CopyDirectory(logsLocation, logsFolderPath, null);
                }

                fileSystem.WriteAllText(informationFilePath, text);

                var archiveName = folderName + ".zip";
                var desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                var targetFolder = dialogs.SelectFolder("Save Support Information", "Save", desktopPath);
                // A null or empty result counts as a cancel: the method returns before any archive
                // is created.
                if (string.IsNullOrEmpty(targetFolder))
                    return;

                // The using block disposes the archive even if Save throws, and the catch below
                // then shows the error.
                using (var archive = fileArchiveFactory.CreateArchive())
                {
                    archive.AddDirectory(folderPath);
                    archive.Save(Path.Combine(targetFolder, archiveName));
                }
            }
            catch (Exception exception)
            {
                dialogs.Error("Something went wrong when saving the file.", exception);
            }
        }
    }
}
