/*
 * Analytics event for a deleted microflow object, identified by its id and the type of its
 * containing document.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Microflows.Analytics
{
	public class MicroflowObjectDeletedAnalyticsEvent : IAnalyticsEvent
	{
		public MicroflowObjectDeletedAnalyticsEvent(string id, string documentType)
		{
			Id = id;
			DocumentType = documentType;
		}

		public string EventType => "MICROFLOW_OBJECT_DELETED";
		
		public string Id { get; }

		public string DocumentType { get; }

		public Dictionary<string, string> ToDictionary()
		{
			// Here the id is keyed "ID", unlike the "objectId" key in the created events.
			return new Dictionary<string, string>()
			{
				{ "ID", this.Id },
				{ "documentType", this.DocumentType }
			};
		}
	}
}
