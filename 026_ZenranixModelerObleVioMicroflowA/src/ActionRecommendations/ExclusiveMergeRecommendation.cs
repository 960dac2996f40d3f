/*
 * Lists an exclusive merge as a recommendation; applying it throws InvalidOperationException.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class ExclusiveMergeRecommendation : NoActionMicroflowObjectRecommendation<ExclusiveMerge>
    {
    }
}
