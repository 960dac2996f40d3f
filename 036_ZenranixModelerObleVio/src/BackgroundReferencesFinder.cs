/*
 * Runs the synchronous referencing-document search on a thread-pool thread, so that an awaiting
 * caller is not blocked while the search runs.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio
{
    [Service]
    public class BackgroundReferencesFinder : IBackgroundReferencesFinder
    {
        private readonly IReferencingDocumentsFinder referencingDocumentsFinder;

        public BackgroundReferencesFinder(IReferencingDocumentsFinder referencingDocumentsFinder)
        {
            this.referencingDocumentsFinder = referencingDocumentsFinder;
        }

        public async Task<IEnumerable<Common.IDocument>> FindReferencingDocuments(Common.IIdentifiable identifiable,
            CancellationToken cancellationToken)
        {
            // The token only keeps the search from starting if cancellation comes first; a search
            // already running is not interrupted.
            return await Task.Run(() => referencingDocumentsFinder.FindReferencingDocuments(identifiable),
                cancellationToken);
        }
    }
}
