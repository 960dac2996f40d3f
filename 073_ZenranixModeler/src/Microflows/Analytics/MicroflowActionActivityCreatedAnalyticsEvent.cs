/*
 * Analytics event for a newly created action activity, adding the action's type to the fields of
 * the base created event.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Analytics
{
	public class MicroflowActionActivityCreatedAnalyticsEvent : MicroflowObjectCreatedAnalyticsEvent
	{
		public MicroflowActionActivityCreatedAnalyticsEvent(string id, string microflowObjectType, string actionType, string documentType)
			: base(id, microflowObjectType, documentType)
		{
			ActionType = actionType;
		}
	
		public string ActionType { get; }

		/// <summary>
		/// Uses the same keys as the base event plus activityType, which reads "untyped" when there
		/// is no action type.
		/// </summary>
		public override Dictionary<string, string> ToDictionary()
		{
			return new Dictionary<string, string>
			{
				{ "objectType", MicroflowObjectType },
				{ "objectId", Id },
				{ "activityType", this.ActionType ?? "untyped" },
				{ "documentType", DocumentType }
			};
		}
	}
}
