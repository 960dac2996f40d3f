/*
 * Prepares, scaffolds and builds the custom widgets of a deployment. PrepareWidgets empties the
 * target folder and unpacks each widget package into it. It skips package metadata, editor-only
 * files and the widget definition files. ScaffoldWidgets writes the CSS file and a widgets.js
 * module listing every legacy custom widget, and returns failure instead of throwing. BuildWidgets
 * writes the CSS file into the widgets folder and a widgets.config.json listing legacy widget IDs,
 * then runs the grunt build_webui task in the deployment folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using System.IO;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.WebUI.Theme;

namespace Zenranix.Modeler.WebUI.Deployment
{
    [Service]
    public partial class WidgetsBuilder : IWidgetsBuilder
    {
        private readonly IArchiveManager archiveManager;
        private readonly IFileSystem fileSystem;
        private readonly IGruntRunner gruntRunner;
        private readonly IModuleThemeSettingsManager themeManager;

        public WidgetsBuilder(IArchiveManager archiveManager, IFileSystem fileSystem, IGruntRunner gruntRunner, IModuleThemeSettingsManager moduleThemeSettingsManager)
        {
            this.archiveManager = archiveManager;
            this.fileSystem = fileSystem;
            this.gruntRunner = gruntRunner;
            themeManager = moduleThemeSettingsManager;
        }


        public void PrepareWidgets(IEnumerable<WidgetPackage> packages, string deploymentDir)
        {
            // Deletes any earlier contents so that widgets from a previous deployment do not
            // linger.
            if (fileSystem.DirectoryExists(deploymentDir)) fileSystem.DeleteDirectory(deploymentDir);

            fileSystem.CreateDirectory(deploymentDir);

            foreach (var package in packages)
            {
                var widgetFileNames = package.WidgetTypes.Select(w => w.WidgetFileName);
                // Each name template is filled with the widget file name minus its extension, e.g.
                // Foo.xml gives Foo.icon.png, Foo.webmodeler.js and so on; Aggregate without a
                // seed throws InvalidOperationException for a package with no widget types.
                var fullPathsToIgnoreIncludingWidgetPaths = package.WidgetTypes
                    .Select(w => fullPathsToIgnore.Select(p => string.Format(p, Path.GetFileNameWithoutExtension(w.WidgetFileName))))
                    .Aggregate((left, right) => left.Concat(right));
                var pathEndsToIgnore = fullPathsToIgnoreIncludingWidgetPaths.Concat(widgetFileNames);

                // Entries are matched by suffix against the ignore list and the widget file names;
                // the mapper returns null for a match to leave it out, and returns the path
                // unchanged otherwise.
                archiveManager.Unzip(package.PackageFilePath, deploymentDir, path => pathEndsToIgnore.Any(path.EndsWith) ? null : path);
            }
        }

        /// <summary>
        /// Any exception while writing the files becomes a failed Result.
        /// </summary>
        public Result ScaffoldWidgets(IEnumerable<WidgetPackage> packages, string deploymentDir)
        {
            try
            {
                GenerateCssFile(deploymentDir);
                GenerateJsFile(packages, deploymentDir);
                return Result.Success();
            }
            catch (Exception ex)
            {
                return Result.Failure(ex);
            }
        }

        /// <summary>
        /// Unlike ScaffoldWidgets, this method does not catch exceptions from the file writes; only
        /// the grunt run's outcome comes back as a Result.
        /// </summary>
        public Result BuildWidgets(IEnumerable<WidgetPackage> packages, IProject project)
        {
            var widgetsDir = WebUILocations.GetWidgetsDeploymentDirectory(project);

            GenerateCssFile(widgetsDir);

            GenerateWidgetsConfigFile(packages, project);

            return gruntRunner.RunGrunt("build_webui", project.DeploymentDir);
        }

        // excluding package metadata, icon, tile, webmodeler.js, editorPreview.js and editorConfig.js files
        private static readonly string[] fullPathsToIgnore =
        {
            "package.xml",
            "appstore.id",
            "{0}.icon.png",
            "{0}.icon.dark.png",
            "{0}.tile.png",
            "{0}.tile.dark.png",
            "{0}.webmodeler.js",
            "{0}.editorPreview.js",
            "{0}.editorConfig.js",
        };

        private void GenerateWidgetsConfigFile(IEnumerable<WidgetPackage> packages, IProject project)
        {
            // Writes a JSON array of the IDs of legacy custom widgets only, e.g. ["a.b.Foo"], or
            // [] when there are none.
            var path = Path.Combine(project.DeploymentDir, "widgets.config.json");
            using (var stream = fileSystem.OpenNewTextFileForWriting(path))
            using (var jsonWriter = new JsonTextWriter(stream))
            {
                jsonWriter.WriteStartArray();
                packages.SelectMany(p => p.WidgetTypes)
                    .Where(cw => cw.IsLegacyCustomWidget())
                    .ForEach(w =>
                    {
                        var widgetId = w.WidgetId;
                        jsonWriter.WriteValue(widgetId);
                    });
                jsonWriter.WriteEndArray();
            }
        }

        private void GenerateJsFile(IEnumerable<WidgetPackage> packages, string widgetsDir)
        {
            // Builds a define call whose dependencies are the legacy widget IDs with dots turned
            // into slashes, e.g. a.b.Foo gives define(["a/b/Foo"], {}); with no such widgets the
            // result is define([], {});.
            var formatted = $"define([{packages.SelectMany(p => p.WidgetTypes).Where(cw => cw.IsLegacyCustomWidget()).Select(w => $"\"{w.WidgetId.Replace('.', '/')}\"").CommaSeparated()}], {{}});";
            fileSystem.WriteAllText(Path.Combine(widgetsDir, GetWidgetsFileName("js")), formatted);
        }

        /// <summary>
        /// The name of the bundled widgets file with the given extension in the widgets folder,
        /// e.g. "widgets.js".
        /// </summary>
        public static string GetWidgetsFileName(string extension)
        {
            return "widgets." + extension;
        }
    }
}
