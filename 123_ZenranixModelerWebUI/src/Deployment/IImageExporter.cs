using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Deployment
{
    /// <summary>
    /// Exports project images into a directory. Call Clean once all exports are done.
    /// </summary>
    public interface IImageExporter
    {
        void ExportImageCollections(IProject project, string directory);

        void ExportAppIcons(IProject project, string directory);

        void ExportStartupImages(IProject project, string directory);

        bool ShouldExportStartupImages(IProject project);

        /// <summary>
        /// Clean used resources. Should be called after export operations are done.
        /// </summary>
        void Clean();
    }
}
