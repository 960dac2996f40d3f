/*
 * Bundles a flow with a list of integer segment positions.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows
{
    public record ConnectedFlowInfo(Flow flow, IList<int> segmentPositions);
}
