/*
 * Marks an end-looped activity in the service model by its fixed activity type alone, with no
 * other properties to serialize.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    /// <remarks>from MarsService.Model.Microflows.EndLoopedActivityModel</remarks>
    public class EndLoopedActivityModel : MxObject<EndLoopedActivityModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.EndLoopedActivity;
    }
}
