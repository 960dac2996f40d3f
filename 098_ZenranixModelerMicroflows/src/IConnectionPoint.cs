/*
 * A point where flows attach to an element, with a location, side and index, and tests for
 * incoming or outgoing flows.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
    public interface IConnectionPoint
    {
        Location Location { get; set; }
        ConnectionPoint.ConnectionSide Side { get; set; }
        int Index { get; }

        bool HasIncomingFlow();
        bool HasOutgoingFlow();
    }
}
