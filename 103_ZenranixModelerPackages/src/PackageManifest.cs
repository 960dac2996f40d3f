/*
 * Describes what goes into a package: the project file name, an optional module and extension
 * name, the package kind chosen by one of three factory methods, and a growing list of files to
 * bundle. CreatePackageXml turns this into the package.xml model. A document package lists no
 * files and no extension, while module and project packages list the archive path of every added
 * file and the extension name when set.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Packages.Xml;

namespace Zenranix.Modeler.Packages
{
	public class PackageManifest
	{
		public string ProjectFileName { get; }

		[CanBeNull]
		public string ModuleName { get; }

		[CanBeNull]
		public string ExtensionName { get; }

        public IEnumerable<PackageFileBase> PackageFiles
        {
			get => packageFiles;
        }
		internal PackageTypeEnum PackageType { get; }

		private readonly List<PackageFileBase> packageFiles = new();

		private PackageManifest(PackageTypeEnum packageType, string projectFileName, string moduleName, string extensionName = null)
		{
			this.PackageType = packageType;
			// ".mpr" is appended unless the name already ends in "mpr", so "App" becomes "App.mpr"
			// and "App.mpr" stays as it is.
			ProjectFileName = EnsureExtension(projectFileName, "mpr");
			ModuleName = moduleName;
			ExtensionName = extensionName;
		}

		public static PackageManifest ForProject(string projectName)
		{
			return new PackageManifest(PackageTypeEnum.Project, projectName, null);
		}

		public static PackageManifest ForModule(string projectName, string moduleName, string extensionName = null)
		{
			return new PackageManifest(PackageTypeEnum.Module, projectName, moduleName, extensionName);
		}

		public static PackageManifest ForDocument(string projectName, string moduleName)
		{
			return new PackageManifest(PackageTypeEnum.Document, projectName, moduleName);
		}

		public void AddFile(string archiveFileName, string relativeFilePath)
		{
			packageFiles.Add(new PackageFileFromDisk(archiveFileName, relativeFilePath));
		}

		/// <summary>
		/// Each path serves as both the name inside the archive and the source path relative to the
		/// project folder.
		/// </summary>
		public void AddFiles(IEnumerable<string> relativeFilePaths)
		{
			foreach (var relativeFilePath in relativeFilePaths)
			{
				AddFile(relativeFilePath, relativeFilePath);
			}
		}

		/// <summary>
		/// Entries are appended as given, so duplicates are kept.
		/// </summary>
		public void AddFiles(IEnumerable<PackageFileBase> files)
		{
			packageFiles.AddRange(files);
		}

		private static string EnsureExtension(string fileName, string extension)
		{
			var result = fileName;
			if (!fileName.EndsWith(extension))
			{
				result = fileName + "." + extension;
			}

			return result;
		}

		public PackageXml CreatePackageXml()
		{
			// Only the document kind takes the document branch; module and project share the other
			// one.
			return PackageType == PackageTypeEnum.Document ? CreateDocumentPackageXml() : CreateModuleOrProjectPackageXml();
		}

		private PackageXml CreateDocumentPackageXml()
		{
			var modelerProject = new ModelerProjectXml
			{
				Document = new ModelerDocumentXml {ModuleName = ModuleName},
				ProjectFile = new FileXml {Path = ProjectFileName},
				Files = new FilesXml()
			};

			return new PackageXml {ModelerProject = modelerProject};
		}

		private PackageXml CreateModuleOrProjectPackageXml()
		{
			// Only archive paths are written here; the project file itself is not in this list,
			// because it is given separately as ProjectFile.
			var files = packageFiles
				.Select(pf => new FileXml { Path = pf.ArchiveFilePath});

			var modelerProject = new ModelerProjectXml
			{
				ProjectFile = new FileXml { Path = ProjectFileName },
				Files = new FilesXml { Files = files.ToArray() }
			};

			if (this.PackageType == PackageTypeEnum.Module)
			{
				modelerProject.Module = new ModelerModuleXml { Name = ModuleName };
			}
			else
			{
				modelerProject.Project = new ModelerProjectProjectXml();
			}

			// An empty extension name is treated like null and writes no extensions element.
			if (!string.IsNullOrEmpty(ExtensionName))
			{
				modelerProject.Extensions = new ExtensionsXml
				{
					Extensions = new[] { new ExtensionXml { Name = ExtensionName } }
				};
			}

			return new PackageXml { ModelerProject = modelerProject };
		}

		internal enum PackageTypeEnum
		{
			Project,
			Module,
			Document,
		}
	}
}
