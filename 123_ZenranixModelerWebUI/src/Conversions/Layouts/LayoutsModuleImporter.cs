/*
 * Copies the "Layouts" module out of a preconfigured project file in the application's base
 * directory into the current project. ImportLayoutsModule loads that project, resolves the module
 * by name, renames it, adds it to this.project and returns it. A storage failure while loading
 * surfaces as a FileLoadException that names the path, and a missing module raises
 * InvalidOperationException.
 */
using System;
using System.IO;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Conversions.Layouts
{
	internal class LayoutsModuleImporter
	{
        private const string LAYOUTS_MODULE_NAME = "Layouts"; 

        private readonly IProject project;

        public LayoutsModuleImporter(IProject project)
        {
            this.project = project;
        }

        public IModule ImportLayoutsModule()
        {
            var conversionProject = LoadConversionProject();

            var layoutsModule = IdentifierUtil.Resolve(new ModuleIdentifier(LAYOUTS_MODULE_NAME), conversionProject);
            if (layoutsModule == null)
                throw new InvalidOperationException();

            // The rename happens before AddModule, so the module arrives under the name
            // GetUniqueModuleName picks for this project rather than under its name from the
            // conversion project.
            layoutsModule.UnsafeRename(this.project.GetUniqueModuleName(LAYOUTS_MODULE_NAME));
            
            project.AddModule(layoutsModule);
            return layoutsModule;
        }

        private static IProject LoadConversionProject()
        {
            var preconfiguredProjectPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Zenranix4ConversionProject.mpr");

            try
            {
                return Database.Do(preconfiguredProjectPath, false, db => db.Load<Project>(null, true));
            }
            catch (StorageException e)
            {
                // The StorageException is kept as the inner exception, so the cause of the failed
                // read stays available.
                throw new FileLoadException("File " + preconfiguredProjectPath + " could not be read successfully.", e);
            }
        }
	}
}
