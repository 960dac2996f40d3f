/*
 * Analytics event sent when an action activity's action is replaced. It carries the activity's id
 * and type, the new action type, the containing document and the project. The previous action's
 * type goes out under the key "source".
 */
using System.Collections.Generic;

using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public class MicroflowActionActivityChangedAnalyticsEvent : IAnalyticsEvent
    {
        public string MicroflowObjectType { get; }
        public string Id { get; }
        public string DocumentType { get; }
        public string DocumentId { get; }
        public string ProjectId { get; }
        public string ActionType { get; }
        public string Source { get; }
        public string EventType => "MICROFLOW_OBJECT_CHANGED";

        public MicroflowActionActivityChangedAnalyticsEvent(string id, string microflowObjectType, string actionType, string documentType, string documentId, string projectId, string oldActionType)
        {
            Id = id;
            MicroflowObjectType = microflowObjectType;
            ActionType = actionType;
            DocumentType = documentType;
            DocumentId = documentId;
            ProjectId = projectId;
            // The old action type is stored as Source, and the creator fills it from the old
            // action's class name.
            Source = oldActionType;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // A null ActionType or Source is written as "untyped". Every other value, the project
            // id included, is passed through as given. These key names are the emitted payload, so
            // renaming one changes what is sent.
            return new Dictionary<string, string>
            {
                {"objectType", MicroflowObjectType},
                {"objectId", Id},
                {"activityType", ActionType ?? "untyped"},
                {"documentType", DocumentType},
                {"document_id", DocumentId},
                {"project_id_internal", ProjectId},
                {"source", Source ?? "untyped"}
            };
        }
    }
}
