/*
 * Describes an outcome-creation analytics event: hashed document and outcome IDs, the SDK name of
 * the element holding the outcome, and where the edit happened. ToDictionary emits these four
 * values under fixed keys.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using System.Collections.Generic;
using System.Reflection;

namespace Zenranix.Modeler.Workflows.View.Analytics
{
    public class OutcomeCreatedAnalyticsEvent : IAnalyticsEvent
    {
        public string DocumentID { get; }
        public string ElementID { get; }
        public string Type { get; }
        public string Context { get; }

        public OutcomeCreatedAnalyticsEvent(Outcome outcome, EditLocation context)
        {
            // A null document short-circuits the whole chain, so DocumentID is then null.
            DocumentID = outcome.GetDocument()?.ID.ToString().Apply(HashUtil.CreateSHA256Hash, "Unknown");
            ElementID = HashUtil.CreateSHA256Hash(outcome.ID.ToString());
            // Type comes from the outcome's Container, not the outcome; a null Container or a
            // missing attribute yields "Unknown".
            Type = outcome.Container?.GetType().GetCustomAttribute<ModelClassAttribute>()?.SdkName ?? "Unknown";
            // Stored as the enum member name, e.g. EditLocation.Properties becomes "Properties".
            Context = context.ToString();
        }

        public string EventType => "WF_OUTCOME_CREATED";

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
