/*
 * Generates files from several source directories into one destination, using a cache-bust string.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Atlas.Themes
{
    interface IThemeFilesTemplateEngine
    {
        void GenerateFiles(string[] sourceDirs, string destinationDir, IProject project, string cachebust);
    }
}
