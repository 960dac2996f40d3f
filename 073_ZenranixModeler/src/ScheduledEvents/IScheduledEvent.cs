/*
 * A named document for a scheduled event, with a settable Enabled switch.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ScheduledEvents
{
    public interface IScheduledEvent : INamedDocument
    {
        bool Enabled { get; set; }
    }
}
