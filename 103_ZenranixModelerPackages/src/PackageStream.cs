/*
 * Pairs an open stream with the path it has inside a package archive; only the constructor sets
 * either value.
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
            this.Stream = stream;
            this.ArchiveFilePath = archiveFilePath;
        }
    }
}
