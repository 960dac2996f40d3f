using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Sharing.Import
{
    /// <summary>
    /// Imports a share into a folder.
    /// </summary>
    internal interface ISharedDocumentImportUI
    {
        /// <param name="target">The folder to import to.</param>
        /// <param name="url">The URL of the model share that should be imported.</param>
        void Import([NotNull] IFolder target, string url);
    }
}
