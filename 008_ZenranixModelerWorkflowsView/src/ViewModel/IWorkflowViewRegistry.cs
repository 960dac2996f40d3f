/*
 * Creates a view for a document object; the Option result means callers must handle getting no
 * view.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public interface IWorkflowViewRegistry
    {
        Option<IWorkflowElementView> CreateView(IDocumentObject documentObject);
    }
}
