/*
 * Creation event for action activities. It adds the action's type to the fields of the general
 * object-created event and keeps that event's EventType.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public class MicroflowActionActivityCreatedAnalyticsEvent : MicroflowObjectCreatedAnalyticsEvent
    {
        public MicroflowActionActivityCreatedAnalyticsEvent(string id, string microflowObjectType, string actionType, string documentType, string documentId, ActivitySource activitySource, bool parameterized)
            : base(id, microflowObjectType, documentType, documentId, activitySource, parameterized)
        {
            ActionType = actionType;
        }

        public string ActionType { get; }
        /// <summary>
        /// This override builds the whole dictionary again instead of extending the base one. A key
        /// added to the base class must also be added here. A null ActionType is sent as "untyped".
        /// </summary>
        public override Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                {"objectType", MicroflowObjectType},
                {"objectId", Id},
                {"activityType", ActionType ?? "untyped"},
                {"documentType", DocumentType},
                {"document_id", DocumentId},
                {"source", ActivitySource},
                {"parameterized", Parameterized.ToString()}
            };
        }
    }
}
