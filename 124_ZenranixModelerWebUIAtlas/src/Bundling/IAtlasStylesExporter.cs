/*
 * Declares exporting a project's theme, with a copy flag and a cache-bust string.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Atlas.Bundling
{
    public interface IAtlasStylesExporter
    {
        void ExportTheme(IProject project, bool copyTheme, string cachebust);
    }
}
