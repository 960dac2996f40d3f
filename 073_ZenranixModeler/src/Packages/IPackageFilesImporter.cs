using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages
{
    /// <summary>
    /// Imports into the module that holds the document, so the document must already belong to a
    /// module.
    /// </summary>
    [RegisterAll]
    public interface IPackageFilesImporter
    {
        /// <summary>
        /// Imports files in the <paramref name="document" /> module from the <paramref name="zipFile" />
        /// </summary>
        /// <param name="document">A microflow, page or code item. Also see <see cref="INamedDocument" />, <see cref="PageOrSnippet" /></param>
        /// <param name="zipFile">Contains the files to import</param>
        void ImportFiles(
            INamedDocument document,
            ZipFile zipFile);
    }
}
