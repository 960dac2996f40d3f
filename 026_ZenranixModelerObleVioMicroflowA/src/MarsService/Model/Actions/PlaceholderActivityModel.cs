/*
 * Stands for a placeholder activity in the service model; its activity type is a fixed getter, and
 * it has no other properties.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    /// <remarks>from MarsService.Model.Microflows.PlaceholderActivityModel</remarks>
    public class PlaceholderActivityModel : MxObject<PlaceholderActivityModel>
    {
        public override ActivityType ActivityType => ActivityType.PlaceholderActivity;
    }
}
