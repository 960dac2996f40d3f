using System.Collections.Generic;
using System.Drawing;

namespace Zenranix.Modeler.Microflows.EditStates
{

    // Handles the way the microflow objects expand when dropping them on a sequence flow.
    internal interface IExpansionStrategy
    {
        // Gets the flow that is expanded by dropping objects on it.
        SequenceFlow Flow { get; }

        // Gets the difference in position of the objects based on their locations and the location
        // where they have been dragged to (where there is a sequence flow).
        // Negative positions are allowed!
        void Expand(List<MicroflowObject> draggedObjects, Point location);
    }
}
