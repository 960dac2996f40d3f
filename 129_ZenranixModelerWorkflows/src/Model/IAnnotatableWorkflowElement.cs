/*
 * A workflow element that is a document object with a settable Annotation.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Workflows.Model
{
    public interface IAnnotatableWorkflowElement : IWorkflowElement, IDocumentObject
    {
        Annotation Annotation { get; set; }
    }
}
