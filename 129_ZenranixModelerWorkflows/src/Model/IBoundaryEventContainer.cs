/*
 * Marks a workflow element that exposes an editable list of boundary events.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Workflows.Model
{
    public interface IBoundaryEventContainer : IWorkflowElement
    {
        IList<BoundaryEvent> BoundaryEvents { get; }
    }
}
