using System.Collections.Generic;

namespace Zenranix.Modeler.Workflows.Model
{
    /// <summary>
    /// Flow.Check also checks each boundary event here and its own flow.
    /// </summary>
    public interface IBoundaryEventContainer : IWorkflowElement
    {
        public static readonly int MAX_BOUNDARY_EVENTS = 5;
        public static readonly int MAX_INTERRUPTING_BOUNDARY_EVENTS = 1;
        IList<BoundaryEvent> BoundaryEvents { get; }
    }
}
