/*
 * Describes what goes into a package: its type, the name of the project file inside the archive,
 * the module name for module and document packages, and the files to copy. The public constructors
 * fix the type and the names. CreatePackageXml turns the manifest into the package.xml model,
 * setting the same Document, Module or Project elements that ModelerPackageImporter uses to
 * classify a package on import.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Packages.Xml;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    #nullable enable
    public class PackageManifest
    {
        public enum PackageTypeEnum
        {
            Project,
            Module,
            Document
        }

        public PackageTypeEnum PackageType { get; }

        public string ProjectFileName { get; }

        [CanBeNull]
        public string? ModuleName { get; }

        public IEnumerable<PackageFile> PackageFiles => packageFiles;

        private readonly List<PackageFile> packageFiles = new List<PackageFile>();

        /// <summary>
        /// Project packages keep the project's own name; module and document packages always store
        /// the project as "project.mpr".
        /// </summary>
        public PackageManifest(string projectName) : this(PackageTypeEnum.Project, projectName, null)
        {
        }

        public PackageManifest(IModule module) : this(PackageTypeEnum.Module, "project", module.Name)
        {
        }

        public PackageManifest(INamedDocument document) : this(PackageTypeEnum.Document, "project", document.GetModule().Name)
        {
        }

        /// <summary>
        /// The extension is added when missing, so "MyApp" becomes "MyApp.mpr" and "MyApp.mpr"
        /// stays as is.
        /// </summary>
        private PackageManifest(PackageTypeEnum packageType, string projectFileName, string? moduleName)
        {
            this.PackageType = packageType;
            ProjectFileName = EnsureExtension(projectFileName, "mpr");
            ModuleName = moduleName;
        }

        /// <summary>
        /// The archive name is the file's name inside the package, and the relative path locates
        /// the source for Packager; ProjectPackageExporter passes an absolute temporary path here
        /// for a new data snapshot.
        /// </summary>
        public void AddFile(string archiveFileName, string relativeFilePath)
        {
            packageFiles.Add(new PackageFile(archiveFileName, relativeFilePath));
        }

        /// <summary>
        /// Files keep the same path inside the archive as in the project directory.
        /// </summary>
        public void AddFiles(IEnumerable<string> relativeFilePaths)
        {
            foreach (string relativeFilePath in relativeFilePaths)
            {
                AddFile(relativeFilePath, relativeFilePath);
            }
        }

        /// <summary>
        /// The suffix test does not look for a dot, so any name already ending in the extension
        /// text is left alone.
        /// </summary>
        private static string EnsureExtension(string fileName, string extension)
        {
            string fileNameWithExtension = fileName;
            if (!fileName.EndsWith(extension))
            {
                fileNameWithExtension = fileName + "." + extension;
            }
            return fileNameWithExtension;
        }

        /// <summary>
        /// Document packages get a descriptor without a file list; module and project packages list
        /// every added file by its archive path.
        /// </summary>
        public PackageXml CreatePackageXml()
        {
            if (PackageType == PackageTypeEnum.Document)
            {
                return CreateDocumentPackageXml();
            } else
            {
                return CreateModuleOrProjectPackageXml();
            }
        }
        
        private PackageXml CreateDocumentPackageXml()
        {
            // Files stays empty, so files added to a document manifest are still copied by
            // Packager but are not listed in package.xml.
            ModelerProjectXml modelerProjectXml = new ModelerProjectXml
            {
                Document = new ModelerDocumentXml()
                {
                    ModuleName = ModuleName
                },
                ProjectFile = new FileXml
                {
                    Path = ProjectFileName
                },
                Files = new FilesXml()
            };
            return new PackageXml
            {
                ModelerProject = modelerProjectXml
            };
        }

        private PackageXml CreateModuleOrProjectPackageXml()
        {
            IEnumerable<FileXml> source = packageFiles.Select(pf => new FileXml
            {
                Path = pf.ArchiveFilePath
            });
            ModelerProjectXml modelerProjectXml = new ModelerProjectXml
            {
                ProjectFile = new FileXml
                {
                    Path = ProjectFileName
                },
                Files = new FilesXml
                {
                    Files = source.ToArray()
                }
            };
            // Exactly one of Module or Project is set, and that element decides the type on
            // import.
            if (PackageType == PackageTypeEnum.Module)
            {
                modelerProjectXml.Module = new ModelerModuleXml
                {
                    Name = ModuleName
                };
            }
            else
            {
                modelerProjectXml.Project = new ModelerProjectProjectXml();
            }
            return new PackageXml
            {
                ModelerProject = modelerProjectXml
            };
        }
    }
}
