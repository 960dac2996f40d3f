/*
 * Imports a module package that contains a theme directory in place of the default importer, and
 * backs up the project's current theme first. The backup goes to a 'theme_old' directory. An
 * existing backup is deleted only after the user agrees, and a running app is stopped only after
 * the user confirms. The default importer then performs the import: on success the imported module
 * becomes the theme module and the theme zip setting returns to '(Default)'. On failure the backup
 * is moved back if no theme directory has taken its place.
 */
using Zenranix.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Deployment.Native;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Themes
{
    [Service]
    internal class ThemeModuleImporter : IAlternativeModulePackageImporter
    {
        private readonly IDefaultModulePackageImporter defaultModulePackageImporter;
        private readonly IFileSystem fileSystem;
        private readonly IPackageImporter packageImporter;
        private readonly IUpdaterFactory updaterFactory;
        private readonly INativePackager nativePackager;
        private readonly ILocalRunner localRunner;

        public const string THEME_OLD_DIRECTORY_NAME = "theme_old";

        public ThemeModuleImporter(IDefaultModulePackageImporter defaultModulePackageImporter, IFileSystem fileSystem, IPackageImporter packageImporter, IUpdaterFactory updaterFactory, INativePackager nativePackager, ILocalRunner localRunner )
        {
            this.defaultModulePackageImporter = defaultModulePackageImporter;
            this.fileSystem = fileSystem;
            this.packageImporter = packageImporter;
            this.updaterFactory = updaterFactory;
            this.nativePackager = nativePackager;
            this.localRunner = localRunner;
        }

        public bool CanImportModule(string moduleFilePath)
        {
            try
            {
                using (var zip = packageImporter.ReadZipFile(moduleFilePath))
                {
                    // A package counts as a theme package if it has an entry named exactly 'theme'
                    // or any path under 'theme/'; for example 'theme/styles/main.scss' matches,
                    // while 'themes/x.css' does not.
                    return zip.Entries.Any(e => e.FileName == "theme" || e.FileName.StartsWith("theme/"));
                }
            }
            catch (BadZipFileException)
            {
                //file does not exist / is not a valid zip file, so we return false.
                return false;
            }
        }

        public Option<IModule> ImportModule(IProject project, string moduleFilePath, Option<AppStoreInfo> appStoreInfo)
        {
            // The backup path is built from the project directory, while the live theme path comes
            // from WebUILocations.
            var oldTheme = Path.Combine(project.ProjectDir, THEME_OLD_DIRECTORY_NAME);
            var currentTheme = WebUILocations.GetThemeDirectory(project);

            var msg = $@"During a previous import of a UI resources package, the 'theme' directory was renamed " +
                      $@"to '{THEME_OLD_DIRECTORY_NAME}' for backup purposes. However, the directory '{THEME_OLD_DIRECTORY_NAME}' still exists." +
                      "\r\n\r\n If you continue, this directory will be overwritten with the current 'theme' folder.";

            // A leftover backup is deleted before the move below so that the new backup takes its
            // place; choosing Cancel, the default answer, abandons the import with nothing
            // changed.
            if(fileSystem.DirectoryExists(oldTheme))
            {
                if (Dialogs.AskQuestion(msg, new List<string>{"Continue", "Cancel"}, "Cancel") == "Cancel")
                {
                    return Option.None;
                }
                else
                {
                    fileSystem.DeleteDirectory(oldTheme);
                }
            }
            
            // Declining to stop the running app also returns None before any directory is moved.
            if (nativePackager.IsRunning())
            {
                if (Dialogs.AskQuestion(
                        $"Your application must be stopped before importing this module. Do you want to stop your app now?",
                        new List<string> { "Continue", "Cancel" }, "Cancel") == "Cancel")
                {
                    return Option.None;
                }
                else
                {
                    localRunner.Stop();
                }
            }
            // From here on the current theme files sit in the backup directory; the fallback below
            // is the only place that moves them back.
            fileSystem.MoveDirectory(currentTheme, oldTheme);

            var importedModule = defaultModulePackageImporter.ImportModule(project, moduleFilePath, appStoreInfo);
            // An imported module becomes the theme module and the theme zip choice resets to the
            // default.
            if (importedModule.HasValue)
            {
                var defaultModuleName = importedModule.Value.Name;
                // Both settings change in one document update, so the module name and the zip
                // choice are written together.
                updaterFactory.Create(project).UpdateDocument(project.Settings, "update theme settings", () =>
                {
                    var webUiSettings = project.Settings.GetWebUIPart();
                    webUiSettings.ThemeModuleName = defaultModuleName;
                    webUiSettings.ThemeZipFile = "(Default)";
                });
                // On success the backup directory is left in place, which is why the next import
                // asks about it.
                return importedModule;
            }
            if(!fileSystem.DirectoryExists(currentTheme))
            {
                // in case the resources package didn't contain a theme folder, we fall back to the current theme directory and rename it back.
                fileSystem.MoveDirectory(oldTheme, currentTheme);
            }
            return importedModule;
        }
    }
}
