/*
 * Base for packages that holds the package file path and its metadata, plus the package file
 * extensions and the name of the descriptor file inside the archive.
 */
namespace Zenranix.Modeler.Packages
{
    public abstract class Package
    {
        public const string PACKAGE_EXTENSION = "mpk";
        public const string PROTECTED_PACKAGE_EXTENSION = "mxmod";
        /// <summary>
        /// PackageImporter reads and Packager writes the descriptor under this name.
        /// </summary>
        public const string PACKAGE_XML_FILE_NAME = "package.xml";

        public string PackageFilePath { get; private set; }

        public PackageMetadata Metadata { get; private set; }

        protected Package(string packageFilePath, PackageMetadata metadata)
        {
            PackageFilePath = packageFilePath;
            Metadata = metadata;
        }
    }
}
