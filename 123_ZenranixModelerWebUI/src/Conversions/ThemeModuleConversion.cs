/*
 * Adds a theme module to a non-system project by importing it from a bundled .mpk package in the
 * application's base directory. The package file is picked from the page template type reported by
 * IThemeSettingsParser. The package's project file is loaded without conversion, and its one theme
 * module matching the package's module name is copied into the project. The copy is renamed if its
 * name is already taken, added to the project and set as the Web UI theme module. In Full mode the
 * package's widget files are also extracted into the project directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Packages.Exceptions;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Conversions
{
    class ThemeModuleConversion : OneTimeConversionBase
    {
        public override string Name => "ThemeModuleConversion";
        public override void Convert(IProject project)
        {
            if (project.IsSystemProject)
            {
                return;
            }

            var parser = DIContainer.ServiceLocator.Resolve<IThemeSettingsParser>();
            var packageImporter = DIContainer.ServiceLocator.Resolve<IModelerPackageImporter>();

            var pageTemplatesType = parser.DeterminePageTemplateType(project);
            string themePackageFileName;
            switch (pageTemplatesType)
            {
                case PageTemplatesType.DesktopModeler:
                    themePackageFileName = "ThemeModuleDM.mpk";
                    break;
                case PageTemplatesType.WebModeler:
                    themePackageFileName = "ThemeModuleWM.mpk";
                    break;
                case PageTemplatesType.SAP:
                    themePackageFileName = "ThemeModuleSAP.mpk";
                    break;
                default:
                    // Any page template type other than the three listed aborts the conversion.
                    throw new ArgumentOutOfRangeException();
            }

            var themePackagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, themePackageFileName);

            using (ZipFile zip = PackageImporter.ReadZipFile(themePackagePath))
            {
                ModelerPackage themePackage = packageImporter.ReadPackageXml(zip, PackageType.ThemeModule);

                IProject themeProject = LoadProjectWithoutConversion(zip, themePackage.ProjectFilePath);
                // Single() throws unless exactly one theme module in the package project has the
                // name given by the package.
                IModule moduleCopy = Replicator.MakeCopy(themeProject.GetModules(ModuleCategory.ThemeModule).Single(m => m.Name == themePackage.ModuleName), project);
                moduleCopy.FromAppStore = true;
                // The rename happens before UnsafeAddModule, so the unique name is checked against
                // modules already in the project.
                RenameThemeModule(project, moduleCopy);
                project.UnsafeAddModule(moduleCopy);

                // This reads the name after any rename, so the setting points at the module
                // actually added.
                project.Settings.GetWebUIPart().ThemeModuleName = moduleCopy.Name;

                FixIDs(project);

                if (Mode == ConversionMode.Full)
                {
                    // Only entries whose path starts with the backslash-separated "widgets\"
                    // prefix are extracted.
                    IEnumerable<string> widgetFilePaths = themePackage.FilePaths.Where(fp => fp.StartsWith("widgets\\"));
                    foreach (var path in widgetFilePaths)
                    {
                        // DoNotOverwrite leaves any widget file already in the project directory
                        // in place.
                        zip[path].Extract(project.ProjectDir, ExtractExistingFileAction.DoNotOverwrite);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the project for a unique name and returns at once if the module's current name is
        /// already free. Otherwise it postprocesses the copy, collects the usages inside it and
        /// rewrites them to the new module identifier. Only after that does it rename the module
        /// itself.
        /// </summary>
        private static void RenameThemeModule(IProject project, IModule moduleCopy)
        {
            string newName = project.GetUniqueModuleName(moduleCopy.Name);
            if (newName == moduleCopy.Name)
            {
                return;
            }

            var rename = new IdentifierRename(moduleCopy.Identifier, new ModuleIdentifier(newName));
            var postprocessor = new Postprocessor();
            postprocessor.Postprocess(moduleCopy);
            var usages = Usages.Collect(moduleCopy);
            Renamer.ApplyRenames(ObjectUtil.Singleton(rename), usages.GetAllUsages());
            moduleCopy.UnsafeRename(newName);
        }

        /// <summary>
        /// Extracts the project file entry to a temporary file, then loads a Project from it
        /// through Database.Do with logging disabled. A missing entry, a zip error, any load
        /// exception or a null result all surface as LoadProjectException with the same message.
        /// </summary>
        private static IProject LoadProjectWithoutConversion(ZipFile zipFile, string projectFilePath)
        {
            ZipEntry projectFileEntry = zipFile[projectFilePath];
            if (projectFileEntry == null)
                throw new LoadProjectException("An error occurred while loading the theme module.");

            var tempFile = PathUtil.GetTempFileName();

            try
            {
                using (var output = File.OpenWrite(tempFile))
                {
                    projectFileEntry.Extract(output);
                }
            }
            catch (ZipException e)
            {
                throw new LoadProjectException("An error occurred while loading the theme module.", e);
            }

            Project project;
            try
            {
                // The false argument and the empty dictionary passed to Load are given as
                // literals. The loaded Project is handed back as the result of Database.Do.
                project = Database.Do(tempFile, false,
                    database =>
                    {
                        database.Log.Enabled = false;
                        return database.Load<Project>(null, new Dictionary<Guid, IStorageUnit>(), true);
                    });
            }
            catch (Exception e)
            {
                throw new LoadProjectException("An error occurred while loading the theme module.", e);
            }

            if (project == null)
                throw new LoadProjectException("An error occurred while loading the theme module.");

            return project;
        }
    }
}
