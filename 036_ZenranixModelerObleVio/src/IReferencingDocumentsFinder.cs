/*
 * Synchronous contract for finding the documents that reference an identifiable element.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio
{
    public interface IReferencingDocumentsFinder
    {
        IEnumerable<IDocument> FindReferencingDocuments(IIdentifiable identifiable);
    }
}
