/*
 * Builds packagers that export a project, a module or a document module to a package file. Each
 * public factory method turns its arguments into a PackagerInfo and hands it, with the three
 * injected services, to a new Packager. PackagerInfo normalizes file names on construction, adding
 * the package extension to the target path and the project extension to the project file name when
 * missing.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class PackagerFactory : IPackagerFactory
    {
        private readonly IProjectSaver projectSaver;
        private readonly IFileSystem fileSystem;
        private readonly IFileCompressor fileCompressor;

        public PackagerFactory(IProjectSaver projectSaver, IFileSystem fileSystem, IFileCompressor fileCompressor)
        {
            this.projectSaver = projectSaver;
            this.fileSystem = fileSystem;
            this.fileCompressor = fileCompressor;
        }

        public IPackager CreateProjectPackager(string packageFilePath, IProject project, string projectDir, string projectFileName)
        {
            return Create(PackagerInfo.ForProject(packageFilePath, project, projectDir, projectFileName));
        }

        public IPackager CreateModulePackager(string packageFilePath, IProject project, string projectDir, string projectFileName, string moduleName)
        {
            return Create(PackagerInfo.ForModule(packageFilePath, project, projectDir, projectFileName, moduleName));
        }

        public IPackager CreateDocumentPackager(string packageFilePath, IProject project, string projectDir, string projectFileName, string documentModuleName)
        {
            return Create(PackagerInfo.ForDocument(packageFilePath, project, projectDir, projectFileName, documentModuleName));
        }

        /// <summary>
        /// Every packager gets the same service instances; only the PackagerInfo differs between
        /// them.
        /// </summary>
        private IPackager Create(PackagerInfo packagerInfo)
        {
            return new Packager(projectSaver, fileSystem, fileCompressor, packagerInfo);
        }
    }

    public class PackagerInfo
    {
        public string PackageFilePath { get; }
        public IProject Project { get; }
        public string ProjectDir { get; }
        public string ProjectFileName { get; }
        [CanBeNull] public string ModuleName { get; }
        [CanBeNull] public string DocumentModuleName { get; }

        private PackagerInfo(string packageFilePath, string packageExtension, IProject project, string projectDir, string projectFileName, string moduleName, string documentModuleName)
        {
            // For example "export/app" becomes "export/app.mpk", while a path already ending in
            // mpk is kept as given.
            PackageFilePath = EnsureExtension(packageFilePath, packageExtension);
            Project = project;
            ProjectDir = projectDir;
            ProjectFileName = EnsureExtension(projectFileName, "mpr");
            ModuleName = moduleName;
            DocumentModuleName = documentModuleName;
        }

        /// <summary>
        /// Project packages leave both ModuleName and DocumentModuleName null; the module and
        /// document variants each set one of them.
        /// </summary>
        public static PackagerInfo ForProject(string packageFilePath, IProject project, string projectDir, string projectFileName)
        {
            return new PackagerInfo(packageFilePath, "mpk", project, projectDir, projectFileName, null, null);
        }

        public static PackagerInfo ForModule(string packageFilePath, IProject project, string projectDir, string projectFileName, string moduleName)
        {
            return new PackagerInfo(packageFilePath, "mpk", project, projectDir, projectFileName, moduleName, null);
        }

        public static PackagerInfo ForDocument(string packageFilePath, IProject project, string projectDir, string projectFileName, string documentModuleName)
        {
            return new PackagerInfo(packageFilePath, "mpk", project, projectDir, projectFileName, null, documentModuleName);
        }

        /// <summary>
        /// The suffix check is case-sensitive and doesn't look for the dot, so "app.MPK" becomes
        /// "app.MPK.mpk" while "appmpk" is left as is. A null file name throws
        /// NullReferenceException.
        /// </summary>
        private static string EnsureExtension(string fileName, string extension)
        {
            var result = fileName;

            if (!fileName.EndsWith(extension))
            {
                result = fileName + "." + extension;
            }

            return result;
        }
    }
}
