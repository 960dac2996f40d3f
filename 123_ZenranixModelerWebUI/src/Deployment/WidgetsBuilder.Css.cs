using System.IO;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Deployment
{
    // The style half of WidgetsBuilder (the partial class's other file holds the rest), written from its two callers.
    public partial class WidgetsBuilder
    {
        /// <summary>
        /// Writes widgets.css into the widgets folder: one import of every style sheet of the unpacked widget packages
        /// under it, in ordinal order of their paths. With layered theme styles the imports go into the
        /// __widgets-css__ layer, the one the theme declares first, so the theme's own styles win over them.
        /// </summary>
        private void GenerateCssFile(string widgetsDir)
        {
            var cssFileName = GetWidgetsFileName("css");
            var cssFilePath = Path.Combine(widgetsDir, cssFileName);
            var layer = themeManager.UseLayeredCss ? " layer(__widgets-css__)" : "";

            var imports = fileSystem.DirectoryExists(widgetsDir)
                ? fileSystem.GetFilesInDirectory(widgetsDir, "*.css", SearchOption.AllDirectories)
                    .Where(file => !string.Equals(Path.GetFullPath(file), Path.GetFullPath(cssFilePath), System.StringComparison.OrdinalIgnoreCase))
                    .Select(file => PathUtil.GetRelativePath(widgetsDir, file).Replace("\\", "/"))
                    .OrderBy(file => file, System.StringComparer.Ordinal)
                    .Select(file => $"@import url(\"{file}\"){layer};\n")
                : Enumerable.Empty<string>();

            if (!fileSystem.DirectoryExists(widgetsDir)) fileSystem.CreateDirectory(widgetsDir);
            fileSystem.WriteAllText(cssFilePath, string.Concat(imports));
        }
    }
}
