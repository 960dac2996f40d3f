namespace Zenranix.Modeler.Packages
{

    /// <summary>
    /// Abstract class to model a package as a class.
    /// </summary>
    public abstract class Package
    {
        public const string PACKAGE_XML_FILE_NAME = "package.xml";

        protected Package(string packageFilePath, PackageMetadata metadata)
        {
            PackageFilePath = packageFilePath;
            Metadata = metadata;
        }

        /// <summary>
        /// The path to the package file represented by this package.
        /// </summary>
        public string PackageFilePath { get; }

        /// <summary>
        /// The open package metadata.
        /// </summary>
        public PackageMetadata Metadata { get; }
    }
}
