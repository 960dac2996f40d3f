/*
 * Builds an analytics event for a newly created workflow activity, hashing the document and
 * activity IDs and recording the activity's SDK type name. ToDictionary exposes the three values
 * under fixed keys.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using System.Collections.Generic;
using System.Reflection;

namespace Zenranix.Modeler.Workflows.View.Analytics
{
    public class ActivityCreatedAnalyticsEvent : IAnalyticsEvent
    {
        public string DocumentID { get; }
        public string ElementID { get; }
        public string Type { get; }

        public ActivityCreatedAnalyticsEvent(WorkflowActivity activity)
        {
            // If GetDocument() returns null, the null-conditional skips the rest of the chain, so
            // DocumentID stays null.
            DocumentID = activity.GetDocument()?.ID.ToString().Apply(HashUtil.CreateSHA256Hash, "Unknown");
            ElementID = HashUtil.CreateSHA256Hash(activity.ID.ToString());
            // Reads ModelClassAttribute from the runtime type; a missing attribute or null SdkName
            // gives "Unknown".
            Type = activity.GetType().GetCustomAttribute<ModelClassAttribute>()?.SdkName ?? "Unknown";
        }

        public string EventType => "WF_ACTIVITY_CREATED";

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
