/*
 * Reports the text of every non-null XPath constraint found in app store and user modules, giving
 * the owning object and the constraint's string form to the match callback. Each module's domain
 * model is scanned first, then the named documents fetched without recursion.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Common
{
    [Service]
    public class FindTextInXPaths : IFindTextQuery
    {
        public string Name => "XPaths";

        public void PerformQuery(IProject project, Action<IDocumentObject, string> match)
        {
            var modules = project.GetModules(ModuleCategory.AppStoreAndUser);
            foreach (var module in modules)
            {
                HandleDocument(match, module.DomainModel);
                IEnumerable<NamedDocument> documents = module.GetDocuments(recursive: false).OfType<NamedDocument>();
                foreach (var document in documents)
                {
                    HandleDocument(match, document);
                }
            }
        }

        public float Weight => 7;

        private static void HandleDocument(Action<IDocumentObject, string> match, IStorageObject document)
        {
            // Null constraint values are skipped; a non-null constraint's owner must be an
            // IDocumentObject for the cast to succeed.
            document.ForEachPrimitivePropertyDo<XPathConstraint>((obj, prop, constraint) =>
            {
                if (constraint != null)
                {
                    match((IDocumentObject)obj, constraint.ToString());
                }
            });
        }
   
    }
}
