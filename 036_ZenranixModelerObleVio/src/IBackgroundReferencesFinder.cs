/*
 * Contract for finding the documents that reference an identifiable element, asynchronously and
 * with cancellation.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio
{
    public interface IBackgroundReferencesFinder
    {
        Task<IEnumerable<IDocument>> FindReferencingDocuments(IIdentifiable identifiable, CancellationToken cancellationToken);
    }
}
