/*
 * Turns a protected module package file into an IProtectedModule for a project.
 * LoadProtectedModule opens the package as a zip and reads its package descriptor. It then calls
 * LoadProject to rebuild the project embedded in the package from its BSON contents. From that
 * project it picks the named source module, updates app store information on the importing
 * project, generates the module's API and links both module objects to the new ProtectedModule.
 * Module files are extracted only when an extraction path is given, and any exception thrown while
 * loading comes back as a failed Result instead of propagating.
 */
using System;
using System.Linq;
using Ionic.Crc;
using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Packages.Exceptions;
using Zenranix.Modeler.ProtectedModules.AppStore;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Versioning;
using Newtonsoft.Json.Linq;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;

namespace Zenranix.Modeler.ProtectedModules
{
    [Service]
    internal class ProtectedModuleImporter : IProtectedModuleImporter
    {
        private readonly IPackageImporter _packageImporter;
        private readonly IPackageExtractor _packageExtractor;
        private readonly IModelerPackageImporter _modelerPackageImporter;
        private readonly IProtectedModuleApiGenerator _protectedModuleApiGenerator;
        private readonly IModelerVersionProvider _modelerVersionProvider;
        private readonly IFileSystem _fileSystem;
        private readonly IAppStoreInfoManager _appStoreInfoManager;

        public ProtectedModuleImporter(
            IPackageImporter packageImporter,
            IPackageExtractor packageExtractor,
            IModelerPackageImporter modelerPackageImporter,
            IProtectedModuleApiGenerator protectedModuleApiGenerator,
            IModelerVersionProvider modelerVersionProvider,
            IFileSystem fileSystem,
            IAppStoreInfoManager appStoreInfoManager)
        {
            _packageImporter = packageImporter;
            _packageExtractor = packageExtractor;
            _modelerPackageImporter = modelerPackageImporter;
            _protectedModuleApiGenerator = protectedModuleApiGenerator;
            _modelerVersionProvider = modelerVersionProvider;
            _fileSystem = fileSystem;
            _appStoreInfoManager = appStoreInfoManager;
        }

        /// <summary>
        /// Reports errors as a failed Result instead of throwing. The zip is open only inside the
        /// using block, so extraction has to happen before that block ends.
        /// </summary>
        public Result<IProtectedModule> LoadProtectedModule(IProject project, string protectedModulePath, Option<string> moduleFilesExtractionPath, Option<AppStoreInfo> appStoreInfo)
        {
            try
            {
                using (var zipFile = _packageImporter.ReadZipFile(protectedModulePath))
                {
                    // The descriptor is read as a module package; it supplies the project file
                    // path, module name, file list and extensions used below.
                    var package = _modelerPackageImporter.ReadPackageXml(zipFile, PackageType.Module);
                    var project1 = LoadProject(zipFile, package.ProjectFilePath);
                    var modules = project1.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.Both);
                    #pragma warning disable 612
                    // Only source modules are searched, across both app store filters; a null
                    // result is reported as the module not being uniquely found.
                    var module = (Module) modules.SingleOrDefaultSafe(m => m.Name == package.ModuleName);
                    #pragma warning restore 612

                    if (module == null)
                        return Result.Failure<IProtectedModule>("Module '{0}' was not uniquely found in package.", package.ModuleName);
                    // App store information is recorded against the importing project, not the
                    // package's own project; a failure here stops the import before any API is
                    // generated.
                    var result = _appStoreInfoManager.UpdateAppStoreInformation(project, appStoreInfo, module);
                    if (result.Failed)
                        return Result.Failure<IProtectedModule>(result.ErrorMessage);
                    // The API is generated while the module still has its loaded type; the type is
                    // switched to Protected only afterwards.
                    var apiModule = _protectedModuleApiGenerator.GenerateApi(module);
                    module.Type = ModuleType.Protected;
                    // The package file's last write time is captured next to its path when the
                    // ProtectedModule is built.
                    var protectedModule = new ProtectedModule(protectedModulePath, _fileSystem.GetLastWriteTimeUtc(protectedModulePath), module, apiModule, package.FilePaths, package.Extensions.SingleOrDefaultSafe(_ => true));
                    // The API module and the implementation module both point back to the same
                    // ProtectedModule, so either side can reach the other through it.
                    apiModule.ProtectedModule = protectedModule;
                    module.ProtectedModule = protectedModule;
                    if (moduleFilesExtractionPath.HasValue)
                    {
                        // Only the package's listed file paths are extracted; a failed extraction
                        // is reported as cancelled, even though the module has already been built
                        // and linked.
                        var extractionResult = _packageExtractor.Extract(zipFile, package.FilePaths, moduleFilesExtractionPath.Value, null);
                        if (extractionResult.Failed)
                            return Result.Failure<IProtectedModule>("Extraction of module '{0}' was cancelled.", package.ModuleName);
                    }

                    return Result.Success<IProtectedModule>(protectedModule);
                }
            }
            catch (BadZipFileException ex)
            {
                // In DotNetZip, BadZipFileException derives from ZipException, so this handler
                // must come before the ZipException one; it keeps only the inner exception, with a
                // fixed message.
                return Result.Failure<IProtectedModule>(ex.InnerException, "The file does not have the valid package format.");
            }
            catch (ZipException ex)
            {
                return Result.Failure<IProtectedModule>(ex, "Extracting information from the package failed.");
            }
            catch (PackageException ex)
            {
                return Result.Failure<IProtectedModule>(ex);
            }
            catch (LoadProjectException ex)
            {
                // Messages from LoadProject are appended to the failure text, with the exception's
                // inner exception passed as the cause.
                return Result.Failure<IProtectedModule>(ex.InnerException, "Loading the module failed. " + ex.Message);
            }
            catch (Exception ex)
            {
                return Result.Failure<IProtectedModule>(ex, "Loading the module failed. " + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the project stored at projectFilePath inside the package. Throws
        /// LoadProjectException if the entry is missing, the product version is rejected or
        /// conversion fails.
        /// </summary>
        private IProject LoadProject(ZipFile zipFile, string projectFilePath)
        {
            var contentsEntry = zipFile[projectFilePath];
            if (contentsEntry == null)
                throw new LoadProjectException($"Package '{zipFile.Name}' does not contain the file '{projectFilePath}'.");

            // OpenReader gives a CRC-checking stream over the entry, which is disposed once the
            // project has been constructed.
            using (CrcCalculatorStream stream = contentsEntry.OpenReader())
            {
                var contentsBson = ContentsUtil.ParseBson(stream);
                // The stored product version is checked before the contents are turned into
                // objects, so an incompatible package fails without building anything.
                var productVersion = (string) contentsBson["_ProductVersion"];
                var result = _modelerVersionProvider.CheckProjectVersion(productVersion);
                if (!result.Successful)
                    throw new LoadProjectException("The package could not be imported, because " + result.ErrorMessage.OriginalValue);
                // The project object is built from the Contents node, using a stub log and the
                // shared type cache.
                var project = (Project) new UnitContentsLoader(new DatabaseLogStub(), Database.TypeCache, true).ConstructObject(null, (JObject) contentsBson["Contents"]);
                // Conversion runs in model-only mode with a fixed placeholder path string; a false
                // return aborts the load.
                if (!project.ConvertProject("DummyFilepath-ModelOnly-Conversion", ConversionMode.ModelOnly))
                    throw new LoadProjectException("Converting the project failed.");
                return project;
            }
        }
    }
}
