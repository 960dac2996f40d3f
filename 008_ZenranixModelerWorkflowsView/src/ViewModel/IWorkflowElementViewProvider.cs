/*
 * Provider contract, marked RegisterAll, pairing a Type with a factory that builds an
 * IWorkflowElementView from a document object.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    [RegisterAll]
    public interface IWorkflowElementViewProvider
    {
        Type Type { get; }
        IWorkflowElementView CreateView(IDocumentObject documentObject);
    }
}
