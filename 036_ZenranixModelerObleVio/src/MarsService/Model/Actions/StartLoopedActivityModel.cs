/*
 * Model for the start of a looped activity, carrying nothing but its fixed activity type.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public class StartLoopedActivityModel : MxObject<StartLoopedActivityModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.StartLoopedActivity;
    }
}
