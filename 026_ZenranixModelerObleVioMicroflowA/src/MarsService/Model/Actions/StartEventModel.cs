/*
 * MARS model object for a start event, with only its fixed activity type.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class StartEventModel : MxObject<StartEventModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.StartEvent;
    }
}
