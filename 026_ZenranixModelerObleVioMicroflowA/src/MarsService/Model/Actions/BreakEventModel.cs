/*
 * Break event with no settings: base equality compares only the activity type, so all instances
 * are equal.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class BreakEventModel : MxObject<BreakEventModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.BreakEvent;
    }
}
