/*
 * Pairs a file's path inside the archive with the source path, relative to the project directory,
 * that Packager copies it from.
 */
namespace Zenranix.Modeler.Packages
{
    public class PackageFile
    {
        public string ArchiveFilePath { get; }

        public string RelativeSourceFilePath { get; }

        public PackageFile(string archiveFilePath, string relativeSourceFilePath)
        {
            RelativeSourceFilePath = relativeSourceFilePath;
            ArchiveFilePath = archiveFilePath;
        }
    }
}
