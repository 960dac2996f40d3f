/*
 * Runs the synchronous referencing-documents search on a thread-pool task, so callers can await it
 * without blocking the GUI thread.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    [ServiceAttribute]
    public class BackgroundReferencesFinder : IBackgroundReferencesFinder
    {
        private readonly IReferencingDocumentsFinder referencingDocumentsFinder;

        public BackgroundReferencesFinder(IReferencingDocumentsFinder referencingDocumentsFinder)
        {
            this.referencingDocumentsFinder = referencingDocumentsFinder;
        }

        public async Task<IEnumerable<IDocument>> FindReferencingDocuments(IIdentifiable identifiable, CancellationToken cancellationToken)
        {
            // The token only stops the task from starting if it is already cancelled; a search
            // that has begun runs to the end.
            return await Task<IEnumerable<IDocument>>.Run(() => referencingDocumentsFinder.FindReferencingDocuments(identifiable), cancellationToken);
        }
    }
}
