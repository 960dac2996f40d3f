/*
 * Lists an exclusive merge as a recommendation whose Apply always throws, through its base class.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class ExclusiveMergeRecommendation : NoActionMicroflowObjectRecommendation<ExclusiveMerge>
    {
    }
}
