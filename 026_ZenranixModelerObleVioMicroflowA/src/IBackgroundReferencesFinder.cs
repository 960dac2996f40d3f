/*
 * Two contracts for finding the documents that reference an identifiable: one asynchronous and
 * cancellable, one synchronous.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public interface IBackgroundReferencesFinder
    {
        /// <summary>
        /// The token lets a caller abandon a search it no longer needs.
        /// </summary>
        Task<IEnumerable<IDocument>> FindReferencingDocuments(IIdentifiable identifiable, CancellationToken cancellationToken);
    }

    public interface IReferencingDocumentsFinder
    {
        IEnumerable<IDocument> FindReferencingDocuments(IIdentifiable identifiable);
    }
}
