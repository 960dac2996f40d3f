/*
 * Base analytics event for a newly created microflow object. It records the object's id and type,
 * the containing document, how the creation happened and whether it was parameterized.
 * MicroflowActionActivityCreatedAnalyticsEvent extends it for action activities.
 */
using System;
using System.Collections.Generic;

using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public class MicroflowObjectCreatedAnalyticsEvent : IAnalyticsEvent
    {
        public MicroflowObjectCreatedAnalyticsEvent(string id, string microflowObjectType, string documentType, string documentId, ActivitySource activitySource, bool parameterized)
        {
            Id = id;
            MicroflowObjectType = microflowObjectType;
            DocumentType = documentType;
            DocumentId = documentId;
            // Enum.GetName stores the member's name as text and gives null for a value that
            // matches no member.
            ActivitySource = Enum.GetName(activitySource);
            Parameterized = parameterized;
        }

        /// <summary>
        /// Virtual so that subclasses can change it. The action activity subclass keeps this value.
        /// </summary>
        public virtual string EventType => "MICROFLOW_OBJECT_CREATED";

        public string Id { get; }
        public string MicroflowObjectType { get; }
        public string DocumentType { get; }
        public string DocumentId { get; }
        public string ActivitySource { get; }
        public bool Parameterized { get; }

        /// <summary>
        /// Parameterized is sent as "True" or "False". The action activity subclass replaces this
        /// whole dictionary.
        /// </summary>
        public virtual Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                {"objectType", MicroflowObjectType},
                {"objectId", Id},
                {"documentType", DocumentType},
                {"document_id", DocumentId},
                {"source", ActivitySource},
                {"parameterized", Parameterized.ToString()}
            };
        }
    }
}
