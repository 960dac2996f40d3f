/*
 * Reports the text of every non-null microflow expression held by named documents in app store and
 * user modules, passing each owning object and the expression's string form to the match callback.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    [Service]
    public class FindTextInMicroflowExpressions : IFindTextQuery
    {
        public string Name => "Expressions";

        public void PerformQuery(IProject project, Action<IDocumentObject, string> match)
        {
            var modules = project.GetModules(ModuleCategory.AppStoreAndUser);
            foreach (var module in modules)
            {
                // Documents are fetched without recursion and only those that are NamedDocument
                // are kept; ToList takes a snapshot before the walk.
                var microflows = module.GetDocuments(recursive: false).OfType<NamedDocument>().ToList();
                foreach (var microflow in microflows)
                {
                    HandleMicroflow(match, microflow);
                }
            }
        }

        public float Weight => 6;

        private static void HandleMicroflow(Action<IDocumentObject, string> match, NamedDocument microflow)
        {
            // The cast assumes every owner of an expression property is an IDocumentObject;
            // otherwise it throws InvalidCastException.
            microflow.ForEachPrimitivePropertyDo<MicroflowExpression>((obj, prop, expr) =>
            {
                if (expr != null)
                {
                    match((IDocumentObject)obj, expr.ToString());
                }
            });
        }
   
    }
}
