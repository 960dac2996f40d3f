/*
 * Extends Package with the module name, project file path, file paths and extension names read
 * from a package.
 */
namespace Zenranix.Modeler.Packages
{
    using System.Collections.Generic;

    /// <summary>
    /// A Package with extra metadata available in the Modeler.
    /// </summary>
    public class ModelerPackage : Package
    {
        // Constants
        public const string PROJECT_EXTENSION = "mpr";
        public const string DEFAULT_PROJECT_NAME = "project";
        /// <summary>
        /// Evaluates to project.mpr.
        /// </summary>
        public const string DEFAULT_PROJECT_FILE_NAME = DEFAULT_PROJECT_NAME + "." + PROJECT_EXTENSION;

        /// <summary>
        /// Metadata is always PackageMetadata.Empty, and both lists start empty for the package
        /// reader to fill.
        /// </summary>
        public ModelerPackage(string packageFilePath, string moduleName, string projectFilePath)
            : base(packageFilePath, PackageMetadata.Empty)
        {
            ModuleName = moduleName;
            ProjectFilePath = projectFilePath;
            FilePaths = new List<string>();
            Extensions = new List<string>();
        }

        public string ModuleName { get; }
        public string ProjectFilePath { get; }
        public List<string> FilePaths { get; }
        public List<string> Extensions { get; }
    }
}
