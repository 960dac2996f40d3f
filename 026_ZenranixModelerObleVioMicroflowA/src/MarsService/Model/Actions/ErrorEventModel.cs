/*
 * Represents a microflow error event in the service model by its fixed activity type alone, with
 * no other properties to serialize.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    /// <remarks>from MarsService.Model.Microflows.ErrorEventModel</remarks>
    public class ErrorEventModel : MxObject<ErrorEventModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ErrorEvent;
    }
}
