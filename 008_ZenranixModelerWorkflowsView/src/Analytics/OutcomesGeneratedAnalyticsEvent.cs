/*
 * Reports that outcomes were generated for a workflow activity. The document and activity IDs are
 * hashed, the activity's SDK type name is looked up, and the edit location is kept as text for
 * ToDictionary.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using System.Collections.Generic;
using System.Reflection;

namespace Zenranix.Modeler.Workflows.View.Analytics
{
    public class OutcomesGeneratedAnalyticsEvent : IAnalyticsEvent
    {
        public string DocumentID { get; }
        public string ElementID { get; }
        public string Type { get; }
        public string Context { get; }

        public OutcomesGeneratedAnalyticsEvent(WorkflowActivity activity, EditLocation context)
        {
            // If the activity has no document, the ?. chain stops and DocumentID is null.
            DocumentID = activity.GetDocument()?.ID.ToString().Apply(HashUtil.CreateSHA256Hash, "Unknown");
            ElementID = HashUtil.CreateSHA256Hash(activity.ID.ToString());
            // Type describes the activity itself, unlike the outcome events, which read the
            // container's type.
            Type = activity.GetType().GetCustomAttribute<ModelClassAttribute>()?.SdkName ?? "Unknown";
            Context = context.ToString();
        }

        public string EventType => "WF_OUTCOMES_GENERATED";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["document_id"] = DocumentID,
                ["element_id"] = ElementID,
                ["type"] = Type,
                ["context"] = Context,
            };
        }
    }
}
