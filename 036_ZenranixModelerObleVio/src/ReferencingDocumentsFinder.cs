/*
 * Finds the documents that refer to an element. It collects the usages in the element's project,
 * looks up those of its identifier and maps each usage origin to its document. Distinct keeps each
 * document once, even when it holds several usages.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio
{
    [Service]
    public class ReferencingDocumentsFinder : IReferencingDocumentsFinder
    {
        public IEnumerable<IDocument> FindReferencingDocuments(IIdentifiable identifiable)
        {
            var project = identifiable.GetProject();
            var usages = project.CollectUsages();

            return usages.FindUsagesOf(project, identifiable.Identifier, false, true)
                .Select(u => u.Origin)
                .Select(x => x.GetDocument())
                .Distinct();
        }
    }
}
