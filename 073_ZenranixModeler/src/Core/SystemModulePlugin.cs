/*
 * Builds the System module at plugin init from a project embedded in the main resources: the bytes
 * are written to a temporary file, loaded through the database manager and converted, and then the
 * single module named System is cloned out and marked as a system module. The temporary file is
 * deleted whether or not loading succeeds, and each failed step is reported as an
 * InvalidOperationException naming the file.
 */
using System;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Project = Zenranix.Modeler.Projects.Project;

namespace Zenranix.Modeler.Core
{
    [Service]
    internal class SystemModulePlugin : PluginBase<SystemModulePlugin>
    {
        private readonly IDatabaseManager databaseManager;

        public IModule SystemModule { get; private set; }

        public SystemModulePlugin(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public override void Init()
        {
            SystemModule = LoadSystemModule();
        }

        private IModule LoadSystemModule()
        {
            var tempProjectPath = PathUtil.GetTempFileName();
            try
            {
                File.WriteAllBytes(tempProjectPath, MainResources.SystemProject);
                var systemProject = OpenProject(tempProjectPath);
                // The cast to Module gives access to the settable Type, so the clone is marked
                // System before it is returned.
                var systemModule = (Module) ExtractSystemModule(systemProject, tempProjectPath);
                systemModule.Type = ModuleType.System;
                return systemModule;
            }
            finally
            {
                // Runs even when opening or extraction throws, removing the temporary copy in both
                // cases.
                File.Delete(tempProjectPath);
            }
        }

        private IProject OpenProject(string projectFilePath)
        {
            if (!File.Exists(projectFilePath))
            {
                throw new InvalidOperationException("File " + projectFilePath + " could not be found.");
            }

            IProject systemProject = null;
            try
            {
                // A StorageException from loading is wrapped with the file path; systemProject is
                // assigned inside the callback.
                databaseManager.Do(projectFilePath, db => systemProject = db.Load<Project>(null));
            }
            catch (StorageException e)
            {
                throw new InvalidOperationException("File " + projectFilePath + " could not be read successfully.", e);
            }

            // Conversion is model-only, and a false result aborts loading.
            if (!systemProject.ConvertProject(projectFilePath, ConversionMode.ModelOnly))
            {
                throw new InvalidOperationException("File " + projectFilePath + " could not be converted");
            }
            return systemProject;
        }

        private static IModule ExtractSystemModule(IProject systemProject, string projectFilePath)
        {
            // Find the module with the name "System"
            var systemModules = systemProject.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.Both).Where(m => m.Name == "System").ToList();
            // Zero matches and more than one match both fail, because exactly one module must be
            // chosen.
            if (systemModules.Count != 1)
            {
                throw new InvalidOperationException("File " + projectFilePath + " does not contain a System module.");
            }

            var systemModule = systemModules[0];
            // This returns a clone (same IDs, in no container) instead of the module owned by the
            // temporary project; each project clones it again into itself.
            return StorageUtil.MakeClone<IModule>(systemModule, null, typeof(Project));
        }
    }
}
