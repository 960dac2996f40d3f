/*
 * Chooses which microflow connection point a ghost suggestion point should attach to.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public interface IGhostFlowConnectionPointSelector
    {
        IConnectionPoint GetConnectionPoint(GhostSuggestionPoint suggestionPoint);
    }
}
