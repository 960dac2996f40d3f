/*
 * Models a continue event with no settings; under base equality every instance equals every other.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class ContinueEventModel : MxObject<ContinueEventModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ContinueEvent;
    }
}
