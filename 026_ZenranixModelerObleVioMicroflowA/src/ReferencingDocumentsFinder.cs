/*
 * Finds the documents that use a given element. It collects all usages in the element's project,
 * keeps those that refer to its identifier and maps each usage's origin to the document containing
 * it. Distinct makes a document with several usages appear once.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    [Service]
    public class ReferencingDocumentsFinder : IReferencingDocumentsFinder
    {
        public IEnumerable<IDocument> FindReferencingDocuments(IIdentifiable identifiable)
        {
            var projectUnit = identifiable.GetProject();

            return projectUnit.CollectUsages()
                .FindUsagesOf(projectUnit, identifiable.Identifier)
                .Select(u => u.Origin)
                .Select(x => x.GetDocument())
                .Distinct();
        }
    }
}
