/*
 * Reads one document out of a zip archive into a target folder and returns the imported document,
 * or null.
 */
using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Pages;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages
{
    // Imports microflow, nanoflow and page packages
    public interface IDocumentPackageImporter
    {
        [CanBeNull]
        INamedDocument ImportDocument(ZipFile zipFile, IFolder target);
    }
}
