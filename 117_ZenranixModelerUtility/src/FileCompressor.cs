/*
 * Builds file archives by passing each call straight to FileArchive: a caller creates an archive,
 * adds entries from disk paths or streams, then saves it to a file.
 */
using System.IO;

namespace Zenranix.Modeler.Utility {
    [Service]
    public class FileCompressor : IFileCompressor {
        public FileArchive CreateArchive() {
            return new FileArchive();
        }

        public void AddFile(FileArchive fileArchive, string filePath, string archiveFilePath) {
            // The archive path is passed first and the source path second, the reverse of this
            // method's own parameter order.
            fileArchive.AddFile(archiveFilePath, filePath);
        }

        public void AddFile(FileArchive fileArchive, Stream stream, string archiveFilePath) {
            fileArchive.AddFile(stream, archiveFilePath);
        }

        public void Save(FileArchive fileArchive, string filePath) {
            fileArchive.Save(filePath);
        }
    }
}
