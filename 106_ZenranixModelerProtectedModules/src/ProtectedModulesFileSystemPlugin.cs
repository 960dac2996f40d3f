/*
 * Connects protected modules to the modeler's file-system plugin steps. It creates the modules
 * directory for a project's file structure. On each synchronization it adds the protected-module
 * and API Java source directories when that folder exists, then imports the project's protected
 * modules. When a source module with protected export level is packaged, it adds a generated
 * api.json. It also reports the project's protected module package files as project-relative
 * paths.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ProtectedModules
{
    [Service]
    internal class ProtectedModulesFileSystemPlugin : FileSystemPluginBase
    {
        private readonly IFileSystem fileSystem;
        private readonly IProtectedModulesImporter protectedModulesImporter;
        private readonly IProtectedModuleApiGenerator apiGenerator;
        private readonly IApiJsonGenerator apiJsonGenerator;
        private readonly IDialogs dialogs;
        private readonly ILogger logger;

        public ProtectedModulesFileSystemPlugin(IFileSystem fileSystem, IProtectedModulesImporter protectedModulesImporter, IProtectedModuleApiGenerator apiGenerator, IApiJsonGenerator apiJsonGenerator, IDialogs dialogs, ILogManager logManager)
        {
            this.fileSystem = fileSystem;
            this.protectedModulesImporter = protectedModulesImporter;
            this.apiGenerator = apiGenerator;
            this.apiJsonGenerator = apiJsonGenerator;
            this.dialogs = dialogs;
            logger = logManager.GetCurrentClassLogger();
        }

        public override int Weight => 50;

        public override void CreateFileSystemStructure(IProject project)
        {
            // DirectoryInfo.FullName turns the combined path into a full path before the directory
            // is created.
            fileSystem.CreateDirectory(new DirectoryInfo(Path.Combine(project.ProjectDir, "modules")).FullName);
        }

        public override bool Synchronize(IProject project, SynchronizeMode mode)
        {
            // The subdirectories are created only if the modules folder already exists; the import
            // below runs either way, and the method always returns true.
            if (fileSystem.DirectoryExists(Path.Combine(project.ProjectDir, "modules")))
            {
                fileSystem.CreateDirectory(new DirectoryInfo(project.ToAbsolutePath(Locations.GetProtectedModulesDirectory())).FullName);
                fileSystem.CreateDirectory(new DirectoryInfo(project.ToAbsolutePath(Locations.GetProtectedModuleApiJavaSourceDirectory())).FullName);
            }

            protectedModulesImporter.ImportProtectedModules(project.ProjectDir, (Project) project, mode);
            return true;
        }

        public override IEnumerable<PackageFileBase> GetModuleFiles(string projectDir, IModule module)
        {
            var additionFiles = new List<PackageFileBase>();
            // Only source modules exported at protected level get an api.json; every other module
            // gets an empty list.
            if (module.ModuleSettings.ExportLevel == ModuleExportLevel.Protected && module.Type == ModuleType.Source)
            {
                try
                {
                    var apiModule = apiGenerator.GenerateApi((Module) module);
                    var apiContents = apiJsonGenerator.Generate(apiModule);
                    additionFiles.Add(new PackageFileFromContents("api.json", apiContents));
                }
                catch (System.Exception e)
                {
                    // A failure to generate the API is logged and shown to the user but does not
                    // stop packaging, so the module is exported without api.json.
                    var warning = "The module '" + module.Name + "' will not be compatible with Studio.";
                    logger.Log(LogLevel.Error, warning, e);
                    dialogs.Error(warning, e.Message);
                }
            }

            return additionFiles;
        }

        public override IEnumerable<string> GetProjectFiles(IProject project)
        {
            // Package paths are returned relative to the project directory.
            return project.GetProtectedModules(true).Select(p => p.ProtectedModulePath.ToRelativePath(project.ProjectDir));
        }
    }
}
