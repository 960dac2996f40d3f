/*
 * Forwards microflow object creation and deletion to the general analytics event manager, using
 * events built by the microflow event creator.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Analytics
{
	[Service]
	public class MicroflowAnalyticsEventManager : IMicroflowAnalyticsEventManager
	{
		private readonly IAnalyticsEventManager analyticsEventManager;
		private readonly IMicroflowAnalyticsEventCreator microflowAnalyticsEventCreator;

		public MicroflowAnalyticsEventManager(IAnalyticsEventManager analyticsEventManager, IMicroflowAnalyticsEventCreator microflowAnalyticsEventCreator)
		{
			this.analyticsEventManager = analyticsEventManager;
			this.microflowAnalyticsEventCreator = microflowAnalyticsEventCreator;
		}

		public void RegisterMicroflowObjectDeleted(System.Guid deletedObjectId, IDocument containingDocument)
		{
			// A factory is passed rather than a finished event, so building the event is left to
			// whenever the analytics manager calls it.
			this.analyticsEventManager.SendEvent(() => this.microflowAnalyticsEventCreator.GetDeleteAnalyticsEvent(deletedObjectId, containingDocument));
		}

		public void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject)
		{
			// The closure holds the object itself, so the event reads the object's state at the
			// moment the factory runs.
			this.analyticsEventManager.SendEvent(() => this.microflowAnalyticsEventCreator.GetCreateAnalyticsEvent(microflowObject));
		}
	}
}
