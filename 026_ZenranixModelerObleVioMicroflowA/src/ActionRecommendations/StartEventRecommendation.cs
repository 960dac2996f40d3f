/*
 * Recommends a start event, inheriting all its behaviour from
 * NoActionMicroflowObjectRecommendation.
 */
using Microflows = Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class StartEventRecommendation : NoActionMicroflowObjectRecommendation<Microflows.StartEvent>
    {

    }
}
