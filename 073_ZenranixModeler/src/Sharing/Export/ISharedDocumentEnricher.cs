using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sharing.Export
{
    /// <summary>
    /// Produces the JSON enrichment text that is packaged alongside a shared document.
    /// </summary>
    internal interface ISharedDocumentEnricher
    {
        /// <param name="document">The document that should be enriched.</param>
        /// <returns>
        /// The enrichment data for <paramref name="document"/>.
        /// This method has the side-effect of applying any postprocessing to <paramref name="document"/>.
        /// </returns>
        string GetEnrichmentData(INamedDocument document);
    }
}
