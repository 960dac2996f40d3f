/*
 * Describes a modeler package: the module it holds, the path of the project file inside it, and
 * the file paths added while it is read. Metadata is always empty. Constants give the default
 * project file name.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    public class ModelerPackage : Package
    {
        public const string PROJECT_EXTENSION = "mpr";
        public const string DEFAULT_PROJECT_NAME = "project";
        /// <summary>
        /// Evaluates to "project.mpr".
        /// </summary>
        public const string DEFAULT_PROJECT_FILE_NAME = DEFAULT_PROJECT_NAME + "." + PROJECT_EXTENSION;

        readonly List<string> filePaths;
        internal ModelerPackage(string packageFilePath, string moduleName, string projectFilePath)
            : base(packageFilePath, PackageMetadata.Empty)
        {
            this.ModuleName = moduleName;
            this.ProjectFilePath = projectFilePath;
            this.filePaths = new List<string>();
        }

        public string ModuleName { get; }
        public string ProjectFilePath { get; }
        public IEnumerable<string> FilePaths => filePaths;
        /// <summary>
        /// Paths are appended in order with no duplicate check, and FilePaths exposes this same
        /// list.
        /// </summary>
        internal void AddFilePath(string filePath)
        {
            filePaths.Add(filePath);
        }
    }
}
