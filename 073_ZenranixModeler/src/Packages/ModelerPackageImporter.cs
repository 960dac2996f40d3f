/*
 * Reads a package's package.xml to classify the package and collect its file list, and loads the
 * project file it carries into a checked, converted project. ReadPackageXml relies on
 * IPackageImporter for schema validation and parsing. It then picks the package type from which
 * elements are present and rejects any type other than the one the caller expects. LoadProject
 * works in a fresh temporary directory: it extracts the project file, checks its stored version
 * through a Database callback, loads it, rejects it if any invariant fails, copies the theme
 * settings files next to it and finally converts it in model-only mode. Each failure surfaces as a
 * PackageException or LoadProjectException with a readable message.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Packages.Xml;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class ModelerPackageImporter : IModelerPackageImporter
    {
        private readonly IInvariantChecker invariantChecker;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IPackageImporter packageImporter;
        private readonly IProjectFileLoader projectFileLoader;

        public ModelerPackageImporter(
            IInvariantChecker invariantChecker,
            IModelerVersionProvider modelerVersionProvider,
            IPackageImporter packageImporter,
            IProjectFileLoader projectFileLoader)
        {
            this.invariantChecker = invariantChecker;
            this.modelerVersionProvider = modelerVersionProvider;
            this.packageImporter = packageImporter;
            this.projectFileLoader = projectFileLoader;
        }

        public ModelerPackage ReadPackageXml(ZipFile zipFile, PackageType expectedType)
        {
            PackageXml packageXml = packageImporter.ReadPackageXml(zipFile);

            // Placeholder result that document, module and project packages replace; only a
            // custom-widget package reaches the return with it.
            ModelerPackage package = new ModelerPackage("dummy", "dummy", "dummy");
            ModelerProjectXml modelerProjectXml = packageXml.ModelerProject;

            // A client-module element makes the package a custom widget, but a modeler-project
            // element overrides that. Within it, Document wins over Module, and Module wins over
            // Project. If nothing matches, the type stays as it was.
            PackageType type = PackageType.Unknown;
            if (packageXml.ClientModule != null)
            {
                type = PackageType.CustomWidget;
            }
            if (packageXml.ModelerProject != null)
            {
                if (modelerProjectXml.Document != null)
                {
                    type = PackageType.Document;
                    package = new ModelerPackage(zipFile.Name, modelerProjectXml.Document.ModuleName,
                        modelerProjectXml.ProjectFile.Path);
                }
                else if (modelerProjectXml.Module != null)
                {
                    type = PackageType.Module;
                    package = new ModelerPackage(zipFile.Name, modelerProjectXml.Module.Name,
                        modelerProjectXml.ProjectFile.Path);
                }
                else if (modelerProjectXml.Project != null)
                {
                    // Project packages carry no module, so the module name is empty.
                    type = PackageType.Project;
                    package = new ModelerPackage(zipFile.Name, "",
                        modelerProjectXml.ProjectFile.Path);
                }
            }
            if (type == PackageType.Unknown)
            {
                throw new PackageException("Package '" + zipFile.Name + "' is of an unknown type.");
            }
            // When this passes, modelerProjectXml is non-null for all but the custom-widget type,
            // so the Files access below checks for that.
            if (type != expectedType)
            {
                throw new PackageException("Package '" + zipFile.Name + "' is not a " + EnumUtil.GetCaption(expectedType).ToLower() +
                                           " package, but a " + EnumUtil.GetCaption(type).ToLower() + " package.");
            }
            // A document package built by PackageManifest has an empty FilesXml, so its inner
            // Files array is null and no paths are added. Example: a module package listing
            // "widgets/a.js" yields a package whose file paths contain "widgets/a.js".
            if (modelerProjectXml != null && modelerProjectXml.Files.Files != null)
            {
                foreach (FileXml filePath in modelerProjectXml.Files.Files)
                {
                    package.AddFilePath(filePath.Path);
                }
            }
            return package;
        }

        public IProject LoadProject(ZipFile zipFile, string projectFilePath)
        {
            // The project file must exist in the archive under exactly this path.
            ZipEntry zipEntry = zipFile[projectFilePath];
            if (zipEntry == null)
            {
                throw new LoadProjectException("Package '" + zipFile.Name + "' does not contain Zenranix Studio Pro project file '" + projectFilePath + "'.");
            }
            // A temporary path is turned into a directory so the project file and its theme folder
            // sit side by side under it; the project file gets a random name inside.
            string tempFileName = PathUtil.GetTempFileName();
            Directory.CreateDirectory(tempFileName);
            string fileName = Path.Combine(tempFileName, Path.GetRandomFileName());
            try
            {
                using (FileStream fileStream = File.OpenWrite(fileName))
                {
                    // Only ZIP errors are rewrapped; other I/O errors propagate unchanged.
                    zipEntry.Extract(fileStream);
                }
            }
            catch (ZipException e)
            {
                throw new LoadProjectException("Extracting the project file from the package failed.", e);
            }
            // Opens the extracted file as a database and runs IsVersionCompatible against it
            // before the full load.
            Result result = Database.Do(fileName, false, IsVersionCompatible);
            if (result.Failed)
            {
                throw new LoadProjectException(result.ErrorMessage);
            }
            // Loading happens only after the version check passed; an Error status carries the
            // exception that gets wrapped.
            LoadResult loadResult = projectFileLoader.Load(null, fileName, false);
            if (loadResult.Status == LoadResultStatus.Error)
            {
                throw new LoadProjectException("Loading the project file from the package failed.", loadResult.Exception);
            }
            // All violations are collected, and any single one rejects the project; the list
            // travels inside the inner exception.
            IList<InvariantViolation> list = invariantChecker.CheckInvariants(loadResult.Project).ToList();
            if (list.Any())
            {
                throw new LoadProjectException("Loading the project file from the package failed.",
                    new InvariantViolationException("The project contains one or more invalid objects.", list));
            }
            // Theme settings are copied into a theme folder beside the extracted project file
            // before conversion; either file may be absent.
            ExtractThemeSettingsFile(zipFile, tempFileName, "settings.json");
            ExtractThemeSettingsFile(zipFile, tempFileName, "settings-native.json");
            // Conversion runs on the extracted file in model-only mode; a false result aborts the
            // import.
            if (!loadResult.Project.ConvertProject(fileName, ConversionMode.ModelOnly))
            {
                throw new LoadProjectException("Converting the project failed.");
            }
            return loadResult.Project;
        }

        /// <summary>
        /// Copies theme/&lt;name&gt; from the archive to &lt;temp dir&gt;/theme/&lt;name&gt;,
        /// creating the folder when needed; a missing entry is not an error. Example:
        /// theme/settings.json ends up at &lt;temp dir&gt;/theme/settings.json.
        /// </summary>
        private static void ExtractThemeSettingsFile(ZipFile zipFile, string tempProjectDirectoryPath, string settingsFileName)
        {
            string settingsFilePath = "theme/" + settingsFileName;
            ZipEntry settingsFile = zipFile[settingsFilePath];
            if (settingsFile == null)
            {
                return;
            }
            string themeFolderPath = Path.Combine(tempProjectDirectoryPath, "theme");
            if (!Directory.Exists(themeFolderPath))
            {
                Directory.CreateDirectory(themeFolderPath);
            }
            string filePath = Path.Combine(themeFolderPath, settingsFileName);
            try
            {
                using (FileStream fileStream = File.OpenWrite(filePath))
                {
                    settingsFile.Extract(fileStream);
                }
            }
            catch (ZipException e)
            {
                throw new LoadProjectException(
                    "Extracting the file " + settingsFilePath + " from the package failed.", e);
            }
        }

        /// <summary>
        /// Callback for Database.Do that reads the stored metadata and asks the version provider
        /// whether the product version that saved the project is acceptable. Storage errors and
        /// rejected versions both become failed Results, with the provider's message appended to a
        /// fixed prefix.
        /// </summary>
        private Result IsVersionCompatible(Database db)
        {
            Metadata metadata;
            try
            {
                metadata = db.RetrieveMetadata();
            }
            catch (StorageException)
            {
                return Result.Failure("Unable to retrieve version information from package.");
            }
            Result checkResult = modelerVersionProvider.CheckProjectVersion(metadata.ProductVersion);
            if (!checkResult.Successful)
            {
                return Result.Failure("The package could not be imported, because " + checkResult.ErrorMessage);
            }
            return Result.Success();
        }
    }
}
