/*
 * Serves as the empty abstract base of the schedule types and passes the owning ScheduledEvent on
 * to DocumentObject<ScheduledEvent>.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ScheduledEvents
{
    [ModelClass("ScheduledEvents", "Schedule", SdkName = "ScheduledEvents$Schedule")]
    public abstract class Schedule : DocumentObject<ScheduledEvent>
    {
        protected Schedule(ScheduledEvent container) : base(container)
        {
        }
    }
}
