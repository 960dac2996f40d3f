/*
 * Lists an end event as a recommendation whose Apply always throws, through its base class.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class EndEventRecommendation : NoActionMicroflowObjectRecommendation<Zenranix.Modeler.Microflows.EndEvent>
    {
    }
}
