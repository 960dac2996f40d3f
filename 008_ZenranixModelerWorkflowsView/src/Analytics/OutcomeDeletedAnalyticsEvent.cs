/*
 * Builds the analytics record for a removed outcome, pairing hashed document and outcome IDs with
 * the container's SDK type name and the edit location passed in by the caller.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using System.Collections.Generic;
using System.Reflection;

namespace Zenranix.Modeler.Workflows.View.Analytics
{
    public class OutcomeDeletedAnalyticsEvent : IAnalyticsEvent
    {
        public string DocumentID { get; }
        public string ElementID { get; }
        public string Type { get; }
        public string Context { get; }

        public OutcomeDeletedAnalyticsEvent(Outcome outcome, EditLocation context)
        {
            // GetDocument() returning null leaves DocumentID null because ?. ends the chain early.
            DocumentID = outcome.GetDocument()?.ID.ToString().Apply(HashUtil.CreateSHA256Hash, "Unknown");
            ElementID = HashUtil.CreateSHA256Hash(outcome.ID.ToString());
            // Uses the containing element's type; with no Container, attribute or SdkName the
            // value is "Unknown".
            Type = outcome.Container?.GetType().GetCustomAttribute<ModelClassAttribute>()?.SdkName ?? "Unknown";
            // An enum value with no named member would print as its number rather than a name.
            Context = context.ToString();
        }

        public string EventType => "WF_OUTCOME_DELETED";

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
