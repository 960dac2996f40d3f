using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Packages
{
    // Exports microflow, nanoflow and page packages
    public interface IDocumentPackageExporter
    {
        /// <summary>
        /// Exports <paramref name="document"/> to one or more package files.
        /// </summary>
        /// <param name="document">The document to export.</param>
        void Export(INamedDocument document);
    }
}
