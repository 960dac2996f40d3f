/*
 * Identifies a scheduled event by its module identifier and name, and relies on the
 * NamedDocumentIdentifier base for everything else.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ScheduledEvents
{
    [UIName("Scheduled event")]
    public class ScheduledEventIdentifier : NamedDocumentIdentifier<ScheduledEventIdentifier, ScheduledEvent>
    {
        public ScheduledEventIdentifier(ModuleIdentifier moduleIdentifier, string name) : base(moduleIdentifier, name)
        {
        }
    }
}
