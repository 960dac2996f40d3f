/*
 * Builds the analytics events for created and deleted microflow objects. The object, its action
 * and its document are each named by the ModelClass attribute on their types.
 */
using System.Reflection;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Analytics
{
	[Service]
	public class MicroflowAnalyticsEventCreator : IMicroflowAnalyticsEventCreator
	{
		public IAnalyticsEvent GetCreateAnalyticsEvent(IMicroflowObject microflowObject)
		{
			string documentType = GetModelName(microflowObject.GetDocument());

			// Action activities get the richer event that carries the action type; every other
			// object gets the plain created event.
			if (microflowObject is ActionActivity actionActivity)
			{
				var actionType = GetActionActivityActionType(actionActivity);

				return new MicroflowActionActivityCreatedAnalyticsEvent(microflowObject.ID.ToString(), GetModelName(microflowObject), actionType, documentType);
			}
			
			return new MicroflowObjectCreatedAnalyticsEvent(microflowObject.ID.ToString(), GetModelName(microflowObject), documentType);
		}

		public IAnalyticsEvent GetDeleteAnalyticsEvent(System.Guid deletedObjectId, IDocument containingDocument)
		{
			// The deleted event carries only the id and the containing document's model name, with
			// no object type.
			return new MicroflowObjectDeletedAnalyticsEvent(deletedObjectId.ToString(), GetModelName(containingDocument));
		}

		private static string GetModelName(IStorageObject storageObject)
		{
			// Types without a ModelClass attribute report "Unknown".
			return storageObject.GetType().GetCustomAttribute<ModelClassAttribute>()?.Name ?? "Unknown";
		}

		private string GetActionActivityActionType(ActionActivity actionActivity)
		{
			// An activity without an action yields a null type, which the event then reports as
			// untyped.
			if (actionActivity.Action == null)
			{
				return null;
			}

			return GetModelName(actionActivity.Action);
		}
	}
}
