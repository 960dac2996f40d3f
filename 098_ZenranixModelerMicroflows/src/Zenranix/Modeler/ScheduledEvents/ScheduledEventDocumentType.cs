using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ScheduledEvents
{
	/// <summary>
	/// Document type for scheduled events
	/// </summary>
	[Service]
	public class ScheduledEventDocumentType : NamedDocumentType<ScheduledEvent>
	{
		/// <summary>
		/// Name of structure type. Required for UI messages.
		/// </summary>
		public override LocalizableString Name => "Scheduled event";

		/// <summary>
		/// Creates scheduled event reference
		/// </summary>
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			// The identifier is made from the module's identifier plus the document name. The same
			// name in another module therefore gives a different identifier.
			return new ScheduledEventIdentifier(module.Identifier, name);
		}
	}
}
