/*
 * Model for a microflow start event, identified by nothing but its activity type.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public class StartEventModel : MxObject<StartEventModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.StartEvent;
    }
}
