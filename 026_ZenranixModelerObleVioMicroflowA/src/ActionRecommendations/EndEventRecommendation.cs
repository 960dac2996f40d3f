/*
 * Lists an end event as a recommendation; applying it throws InvalidOperationException.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class EndEventRecommendation : NoActionMicroflowObjectRecommendation<EndEvent>
    {
    }
}
