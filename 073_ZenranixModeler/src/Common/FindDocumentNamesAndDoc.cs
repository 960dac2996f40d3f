/*
 * Feeds a text search with each module's domain model documentation and with the name and
 * documentation of every NamedDocument in that module. Each text goes to the match callback
 * together with the object it belongs to.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using System;

namespace Zenranix.Modeler.Common
{
    [Utility.Service]
    public class FindDocumentNamesAndDoc : IFindTextQuery
    {
        public string Name => "Document names and documentation";

        public void PerformQuery(IProject project,
            Action<IDocumentObject, string> match)
        {
            foreach (var module in project.GetModules())
            {
                match(module.DomainModel, module.DomainModel.Documentation);
                foreach (var doc in module.GetDocuments<NamedDocument>())
                {
                    match(doc, doc.Name);
                    match(doc, doc.Documentation);
                }
            }
        }

        public float Weight => 2f;
    }
}
