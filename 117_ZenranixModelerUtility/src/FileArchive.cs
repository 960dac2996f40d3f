using System;
using System.IO;
using System.Text;
using Ionic.Zip;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// A zip archive built in memory (ZipUtil's settings) and written by Save. Entries added from
    /// files or streams are read when the archive is saved.
    /// </summary>
    public class FileArchive : IFileArchive
    {
        private readonly ZipFile zipFile = ZipUtil.CreateZipFile();

        public FileArchive()
        {
            zipFile.SaveProgress += OnSaveProgress;
        }

        public event Action<long, long> SaveProgress = (current, total) => { };

        public void AddFile(string archiveFilePath, string filePath)
        {
            zipFile.AddEntry(archiveFilePath, entryName => File.OpenRead(filePath), (entryName, stream) => stream.Dispose());
        }

        /// <summary>
        /// The stream stays the caller's: it is read, not closed, when the archive is saved.
        /// </summary>
        public void AddFile(Stream stream, string archiveFilePath)
        {
            zipFile.AddEntry(archiveFilePath, stream);
        }

        /// <summary>
        /// The entry holds the text as UTF-8, without a byte-order mark.
        /// </summary>
        public void AddContent(string archiveFilePath, string content)
        {
            zipFile.AddEntry(archiveFilePath, content, new UTF8Encoding(false));
        }

        /// <summary>
        /// The directory's files and subdirectories go to the root of the archive.
        /// </summary>
        public void AddDirectory(string directory)
        {
            zipFile.AddDirectory(directory);
        }

        public void Save(string filePath)
        {
            zipFile.Save(filePath);
        }

        private void OnSaveProgress(object sender, SaveProgressEventArgs e)
        {
            if (e.EventType == ZipProgressEventType.Saving_AfterWriteEntry)
            {
                SaveProgress(e.EntriesSaved, e.EntriesTotal);
            }
        }

        public void Dispose()
        {
            zipFile.Dispose();
        }
    }

    [Service]
    public class FileArchiveFactory : IFileArchiveFactory
    {
        public IFileArchive CreateArchive()
        {
            return new FileArchive();
        }
    }
}
