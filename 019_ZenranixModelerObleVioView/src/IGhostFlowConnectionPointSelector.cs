/*
 * Picks the connection point a ghost suggestion's flow starts from.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.View
{
    public interface IGhostFlowConnectionPointSelector
    {
        IConnectionPoint GetConnectionPoint(GhostSuggestionPoint suggestionPoint);
    }
}
