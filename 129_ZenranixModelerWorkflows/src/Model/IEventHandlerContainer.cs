/*
 * Exposes the list of workflow event handlers that an object holds.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Workflows.Model
{
    public interface IEventHandlerContainer
    {
        IList<WorkflowEventHandler> OnWorkflowEvent { get; }
    }
}
