/*
 * MARS model object for the start of a looped activity, with only its fixed activity type.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class StartLoopedActivityModel : MxObject<StartLoopedActivityModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.StartLoopedActivity;
    }
}
