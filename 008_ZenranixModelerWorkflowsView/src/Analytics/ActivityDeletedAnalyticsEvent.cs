/*
 * Records a workflow activity's deletion for analytics, hashing the owning document's ID and the
 * activity's ID and naming its SDK type. ToDictionary maps them to snake_case keys.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using System.Collections.Generic;
using System.Reflection;

namespace Zenranix.Modeler.Workflows.View.Analytics
{
    public class ActivityDeletedAnalyticsEvent : IAnalyticsEvent
    {
        public string DocumentID { get; }
        public string ElementID { get; }
        public string Type { get; }

        public ActivityDeletedAnalyticsEvent(WorkflowActivity activity)
        {
            // With no document, ?. short-circuits before ToString and Apply, leaving DocumentID
            // null.
            DocumentID = activity.GetDocument()?.ID.ToString().Apply(HashUtil.CreateSHA256Hash, "Unknown");
            ElementID = HashUtil.CreateSHA256Hash(activity.ID.ToString());
            // Falls back to "Unknown" when the concrete type has no ModelClassAttribute or its
            // SdkName is null.
            Type = activity.GetType().GetCustomAttribute<ModelClassAttribute>()?.SdkName ?? "Unknown";
        }

        public string EventType => "WF_ACTIVITY_DELETED";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["document_id"] = DocumentID,
                ["element_id"] = ElementID,
                ["type"] = Type,
            };
        }
    }
}
