/*
 * Pairs an open stream with the path its content has inside a package archive.
 */
using System.IO;

namespace Zenranix.Modeler.Packages
{
    public class PackageStream
    {
        public Stream Stream { get; private set; }

        public string ArchiveFilePath { get; private set; }

        public PackageStream(Stream stream, string archiveFilePath)
        {
            Stream = stream;
            ArchiveFilePath = archiveFilePath;
        }
    }
}
