/*
 * Installs a theme package downloaded from the app store into the project's 'theme' directory and
 * selects it in the web UI settings. The user can refuse to create a missing directory or to
 * overwrite an existing package of the same name. Either refusal returns false and leaves the
 * downloaded file where it is. On success the stored zip choice is updated and the project's theme
 * packages are refreshed.
 */
using System.IO;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Themes
{
    [Service]
    internal class ThemePackageHandler : IAppStoreTypeHandler
    {
        public AppType HandledType => AppType.Theme;

        private readonly IUpdaterFactory updaterFactory;

        public ThemePackageHandler(IUpdaterFactory updaterFactory)
        {
            this.updaterFactory = updaterFactory;
        }

        public bool Handle(IProject project, AppStoreConnector.HandlerInfo info)
        {
            var directory = Path.Combine(project.ProjectDir, "theme");
            if (!Directory.Exists(directory))
            {
                if (Dialogs.AskConfirmation("The theme directory '" + directory + "' does not exist yet. If you continue, it will be created."))
                {
                    // deliberately uses System.IO
                    Directory.CreateDirectory(directory);
                }
                else
                {
                    return false;
                }
            }

            // Creating a directory that already exists does nothing, so this call has no effect
            // after the branch above.
            Directory.CreateDirectory(directory);

            var dstFilePath = Path.Combine(directory, info.AppFileName);
            if (File.Exists(dstFilePath))
            {
                var result = Dialogs.AskQuestion($@"The project directory already contains a theme package called '{info.AppFileName}'. Do you want to overwrite it with the downloaded theme package?", new[] { "Overwrite", "Cancel" }, "Overwrite");
                if (result != "Overwrite")
                {
                    return false;
                }
                // The old file is deleted first because File.Move throws when the destination
                // already exists.
                File.Delete(dstFilePath);
            }

            File.Move(info.FilePath, dstFilePath);

            var settings = project.Settings;

            updaterFactory.Create(project).UpdateDocument(settings, "", () =>
            {
                // Stores the file name without its extension, so 'Dark.zip' is saved as 'Dark',
                // the same form ThemePackageManager uses for its list.
                settings.GetWebUIPart().ThemeZipFile = Path.GetFileNameWithoutExtension(dstFilePath);
            });
            ProjectUtil.RefreshThemePackages(project);
            return true;
        }
    }
}
