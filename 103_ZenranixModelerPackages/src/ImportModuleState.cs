/*
 * Holds the project and package path fixed at construction, together with values worked out while
 * a module import runs, such as the opened zip, parsed package and module names; the settable ones
 * stay null until some caller assigns them.
 */
namespace Zenranix.Modeler.Packages
{
    using Ionic.Zip;
    using Zenranix.Common;
    using Zenranix.Modeler.Core;

    /// <summary>
    /// Encapsulates state used during the import of a module.
    /// </summary>
    public class ImportModuleState
    {
        // Public properties
        public IProject Project { get; }
        public string PackageFilePath { get; }

        // Calculated values
        public ZipFile ZipFile { get; set; }
        public ModelerPackage Package { get; set; }
        [CanBeNull] public IModule ModuleToReplace { get; set; }
        public string NewModuleName { get; set; }
        public IProject PackageProject { get; set; }
        public IModule PackageModule { get; set; }

        public ImportModuleState(IProject project, string packageFilePath)
        {
            Project = project;
            PackageFilePath = packageFilePath;
        }

    }
}
