/*
 * Maps a document object to its view by finding the first injected provider whose Type equals the
 * object's exact runtime type, then asking that provider to create the view. A subclass does not
 * match a provider registered for its base type. When no provider matches, the result is an empty
 * option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    [Service]
    public class WorkflowViewRegistry : IWorkflowViewRegistry
    {
        private readonly IEnumerable<IWorkflowElementViewProvider> elementViewProviders;

        public WorkflowViewRegistry(IEnumerable<IWorkflowElementViewProvider> elementViewProviders)
        {
            this.elementViewProviders = elementViewProviders;
        }

        public Option<IWorkflowElementView> CreateView(IDocumentObject documentObject)
        {
            return GetViewProvider(documentObject.GetType()).Select(p => p.CreateView(documentObject));
        }

        private Option<IWorkflowElementViewProvider> GetViewProvider(Type type)
        {
            return Option.From(elementViewProviders.FirstOrDefault(p => p.Type == type));
        }
    }
}
