using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebUI.Deployment;

namespace Zenranix.Modeler.WebUI.Atlas.Bundling
{
    /// <summary>
    /// Brings the theme into the deployed web client ("deployment\web"): the project's own theme
    /// files ("theme\web") when asked to, then what the dev compile wrote into the theme cache (the
    /// compiled CSS). Scss sources are left behind in both; they are only read by the compiler.
    /// </summary>
    [Service]
    class AtlasStylesExporter : IAtlasStylesExporter
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IFileSystem fileSystem;

        public AtlasStylesExporter(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public void ExportTheme(IProject project, bool copyTheme, string cachebust)
        {
            var deploymentDir = WebUILocations.GetDeploymentDirectory(project);
            logger.Debug($"Exporting theme to {deploymentDir}. {{ {nameof(copyTheme)}={copyTheme}, {nameof(cachebust)}={cachebust} }}");

            if (copyTheme)
                CopyWithoutScss(Path.Combine(AtlasLocations.GetThemeDirectory(project), AtlasLocations.WEB_DIRECTORY), deploymentDir);

            // Copied after the theme files, so the freshly compiled CSS wins over a stale copy
            // the theme folder may hold under the same name.
            CopyWithoutScss(Path.GetDirectoryName(AtlasLocations.GetMainScss(project))!, deploymentDir);
        }

        private void CopyWithoutScss(string sourceDir, string destinationDir)
        {
            if (!fileSystem.DirectoryExists(sourceDir))
                return;

            fileSystem.CreateDirectory(destinationDir);
            fileSystem.CopyDirectory(sourceDir, destinationDir, file => !file.EndsWith(".scss", System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
