/*
 * Reads a package zip's metadata into a ModelerPackage and loads the project file it contains.
 * ReadPackageXml decides the package type from the parsed package XML, rejects unknown or
 * unexpected types, and records the listed file paths and extension names. LoadProject extracts
 * the project file into a new temporary directory, checks its product version through the stored
 * metadata, loads it, places any theme settings files beside it and converts it.
 * DocumentPackageImporter calls ReadPackageXml first and passes its ProjectFilePath to
 * LoadProject.
 */
namespace Zenranix.Modeler.Packages
{
    using System;
    using System.IO;
    using System.Linq;
    using Ionic.Zip;
    using Zenranix.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Operations;
    using Zenranix.Modeler.Packages.Exceptions;
    using Zenranix.Modeler.Projects.Conversions;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// Retrieves metadata from a Modeler document or module package.
    /// </summary>
    [Service]
    public class ModelerPackageImporter : IModelerPackageImporter
    {
        // Other services
        private readonly Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider modelerVersionProvider;
        private readonly IPackageImporter packageImporter;
        private readonly IProjectFileLoader projectFileLoader;
        /// <summary>
        /// Used only to read the stored metadata of the extracted project file for the version
        /// check.
        /// </summary>
        private readonly IDatabaseManager databaseManager;

        public ModelerPackageImporter(Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider modelerVersionProvider, IPackageImporter packageImporter, IProjectFileLoader projectFileLoader,
            IDatabaseManager databaseManager)
        {
            this.modelerVersionProvider = modelerVersionProvider;
            this.packageImporter = packageImporter;
            this.projectFileLoader = projectFileLoader;
            this.databaseManager = databaseManager;
        }

        #region IModelerPackageImporter members

        /// <summary>
        /// Reads the package XML.
        /// </summary>
        /// <exception cref="PackageException">Unable to read XML package description.</exception>
        /// <exception cref="PackageException">XML package description does not provide a Modeler package type.</exception>
        /// <exception cref="PackageException">XML package description does not match expected type.</exception>
        public ModelerPackage ReadPackageXml(ZipFile zipFile, PackageType expectedType)
        {
            var packageXml = packageImporter.ReadPackageXml(zipFile);

            // Kept only when no Document, Module or Project section replaces it below, as for a
            // package with just a ClientModule section.
            var package = new ModelerPackage("dummy", "dummy", "dummy");
            var info = packageXml.ModelerProject;

            PackageType packageType = PackageType.Unknown;
            if (packageXml.ClientModule != null)
            {
                packageType = PackageType.CustomWidget;
            }

            // Checked after ClientModule, so when both sections exist and this one names a
            // document, module or project, that type wins over CustomWidget.
            if (packageXml.ModelerProject != null)
            {
                // Document is tested before Module and Project, so only the first present section
                // sets the type and module name.
                if (info.Document != null)
                {
                    packageType = PackageType.Document;
                    package = new ModelerPackage(zipFile.Name, info.Document.ModuleName, info.ProjectFile.Path);
                }
                else if (info.Module != null)
                {
                    packageType = PackageType.Module;
                    package = new ModelerPackage(zipFile.Name, info.Module.Name, info.ProjectFile.Path);
                }
                else if (info.Project != null)
                {
                    // A project package has no single module, so the module name is an empty
                    // string.
                    packageType = PackageType.Project;
                    package = new ModelerPackage(zipFile.Name, "", info.ProjectFile.Path);
                }
            }

            if (packageType == PackageType.Unknown)
            {
                throw new PackageException($"Package '{zipFile.Name}' is of an unknown type.");
            }

            // Example: expectedType Document with a package whose XML has a Module section throws
            // here, naming both types by their lowercased captions.
            if (packageType != expectedType)
            {
                throw new PackageException(
                    $"Package '{zipFile.Name}' is not a {EnumUtil.GetCaption(expectedType).ToLower()} package, but a {EnumUtil.GetCaption(packageType).ToLower()} package.");
            }

            // The null-conditional skips the loop when there is no ModelerProject section, as for
            // a custom widget package, or when the inner file list is null.
            if (info?.Files.Files != null)
            {
                foreach (var fileInPackage in info.Files.Files)
                {
                    // The segments from PathUtil.PlatformIndependentSplit are rejoined with
                    // Path.Combine, so each stored path uses this platform's separator.
                    var path = Path.Combine(PathUtil.PlatformIndependentSplit(fileInPackage.Path));
                    package.FilePaths.Add(path);
                }
            }

            if (info?.Extensions?.Extensions != null)
            {
                package.Extensions.AddRange(info.Extensions.Extensions.Select(e => e.Name).ToList());
            }

            return package;
        }

        /// <exception cref="LoadProjectException">Cannot load Zenranix Studio Pro project from package.</exception>
        public IProject LoadProject(ZipFile zipFile, string projectFilePath)
        {
            // The DotNetZip indexer returns null for a name not in the archive, which becomes a
            // LoadProjectException.
            var zipEntry = zipFile[projectFilePath];
            if (zipEntry == null)
            {
                throw new LoadProjectException(
                    $"Package '{zipFile.Name}' does not contain Zenranix Studio Pro project file '{projectFilePath}'.");
            }

            // extract project file
            var tempProjectDirectoryPath = PathUtil.GetTempFileName();
            // The path from PathUtil.GetTempFileName is created as a directory that holds the
            // extracted project under a random name and, later, its theme folder.
            Directory.CreateDirectory(tempProjectDirectoryPath);
            string tempProjectFilePath = Path.Combine(tempProjectDirectoryPath, Path.GetRandomFileName());
            try
            {
                using (var destinationStream = File.OpenWrite(tempProjectFilePath))
                {
                    zipEntry.Extract(destinationStream);
                }
            }
            catch (ZipException exception)
            {
                // Only ZipException is wrapped here, keeping the zip error as the inner exception.
                throw new LoadProjectException(
                    $"Extracting the project file from the package failed.", exception);
            }

            // The version check runs before Load, so an incompatible project stops the import with
            // the version message and is never loaded.
            var result = IsVersionCompatible(tempProjectFilePath);
            if (result.Failed)
            {
                throw new LoadProjectException(result.ErrorMessage);
            }

            // No existing project is passed in; only the Error status aborts, so any other status
            // continues with loadResult.Project.
            var loadResult = projectFileLoader.Load(null, tempProjectFilePath);
            if (loadResult.Status == LoadResultStatus.Error)
            {
                throw new LoadProjectException(
                    $"Loading the project file from the package failed.", loadResult.Exception);
            }

            // Theme settings go into theme/ beside the temp project before ConvertProject runs in
            // ModelAndFileSystem mode; either file may be absent.
            ExtractThemeSettingsFile(zipFile, tempProjectDirectoryPath, "settings.json");
            ExtractThemeSettingsFile(zipFile, tempProjectDirectoryPath, "settings-native.json");

            if (!loadResult.Project.ConvertProject(tempProjectFilePath, ConversionMode.ModelAndFileSystem))
            {
                throw new LoadProjectException("Converting the project failed.");
            }

            return loadResult.Project;
        }

        #endregion


        /// <summary>
        /// Extracts settings.json and settings-native.json from the theme/ folder in the package, if they exist.
        /// </summary>
        /// <exception cref="LoadProjectException">Extracting the file from the package failed.</exception>
        private static void ExtractThemeSettingsFile(ZipFile zipFile, string tempProjectDirectoryPath,
            string settingsFileName)
        {
            // The lookup uses theme/ plus the name, e.g. theme/settings-native.json; when that
            // entry is absent nothing is created.
            var zipEntry = zipFile["theme/" + settingsFileName];
            if (zipEntry == null)
            {
                return;
            }

            var themeDirPath = Path.Combine(tempProjectDirectoryPath, "theme");
            if (!Directory.Exists(themeDirPath))
            {
                Directory.CreateDirectory(themeDirPath);
            }

            var tempProjectFilePath = Path.Combine(themeDirPath, settingsFileName);

            try
            {
                using (var destinationStream = File.OpenWrite(tempProjectFilePath))
                {
                    zipEntry.Extract(destinationStream);
                }
            }
            catch (ZipException exception)
            {
                throw new LoadProjectException(
                    $"Extracting the file theme/{settingsFileName} from the package failed.", exception);
            }
        }

        /// <summary>
        /// Returns a Result instead of throwing, so LoadProject turns a failure into a
        /// LoadProjectException carrying its message.
        /// </summary>
        private Result IsVersionCompatible(string projectFilePath)
        {
            Zenranix.Modeler.Storage.Metadata metaData;
            try
            {
                metaData = databaseManager.RetrieveMetadata(projectFilePath);
            }
            catch (StorageException)
            {
                // A storage error while reading metadata is reported as a version failure rather
                // than propagated.
                return Result.Failure("Unable to retrieve version information from package.");
            }

            // The metadata's ProductVersion is what the version provider judges; its error message
            // fills the {0} placeholder below.
            var versionCheck = modelerVersionProvider.CheckProjectVersion(metaData.ProductVersion);
            if (!versionCheck.Successful)
            {
                return Result.Failure("The package could not be imported, because {0}", versionCheck.ErrorMessage);
            }

            return Result.Success();
        }
    }
}
