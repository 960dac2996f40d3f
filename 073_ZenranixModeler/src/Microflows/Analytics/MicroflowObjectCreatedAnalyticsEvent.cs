/*
 * Analytics event for a created microflow object, holding its id, its object type and the type of
 * its containing document, and flattening them into a string dictionary.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Microflows.Analytics
{
	public class MicroflowObjectCreatedAnalyticsEvent : IAnalyticsEvent
	{
		public MicroflowObjectCreatedAnalyticsEvent(string id, string microflowObjectType, string documentType)
		{
			Id = id;
			MicroflowObjectType = microflowObjectType;
			DocumentType = documentType;
		}
	
		/// <summary>
		/// This is virtual so that subclasses can report another event type; the action activity
		/// subclass keeps this one.
		/// </summary>
		public virtual string EventType => "MICROFLOW_OBJECT_CREATED";
		public string Id { get; }

		public string MicroflowObjectType { get; }

		public string DocumentType { get; }

		/// <summary>
		/// This is virtual so that subclasses can add keys; null values are stored as they are.
		/// </summary>
		public virtual Dictionary<string, string> ToDictionary()
		{
			return new Dictionary<string, string>
			{
				{ "objectType", this.MicroflowObjectType },
				{ "objectId", this.Id },
				{ "documentType", this.DocumentType }
			};
		}
	}
}
