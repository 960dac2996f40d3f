using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ScheduledEvents
{
	/// <summary>
	/// Reference to a scheduled event.
	/// </summary>
	[UIName("Scheduled event")]
	public class ScheduledEventIdentifier : NamedDocumentIdentifier<ScheduledEventIdentifier, ScheduledEvent>
	{
		/// <summary>
		/// Constructor for this class.
		/// </summary>
		/// <param name="moduleIdentifier"></param>
		/// <param name="name"></param>
		public ScheduledEventIdentifier(ModuleIdentifier moduleIdentifier, string name) : base(moduleIdentifier, name)
		{
		}
	}
}
