/*
 * Marked RegisterAll. Exports the files of a named document according to a package manifest.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Packages.Xml;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages
{
    [RegisterAll]
    public interface IPackageFilesExporter
    {
        void ExportFiles(
            PackageManifest packageManifest,
            INamedDocument document);
    }
}
