/*
 * Represents an exclusive merge in the service model by its fixed activity type alone, with no
 * other serialized properties.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    /// <remarks>from MarsService.Model.Microflows.ExclusiveMergeModel</remarks>
    public class ExclusiveMergeModel : MxObject<ExclusiveMergeModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ExclusiveMerge;
    }
}
