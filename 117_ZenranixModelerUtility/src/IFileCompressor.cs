/*
 * Contract for building an archive step by step: create it, add entries from a path or a stream
 * under an archive path, then save it.
 */
using System.IO;

namespace Zenranix.Modeler.Utility {
    public interface IFileCompressor {
        FileArchive CreateArchive();

        void AddFile(FileArchive fileArchive, string filePath, string archiveFilePath);

        void AddFile(FileArchive fileArchive, Stream stream, string archiveFilePath);

        void Save(FileArchive fileArchive, string filePath);
    }
}
