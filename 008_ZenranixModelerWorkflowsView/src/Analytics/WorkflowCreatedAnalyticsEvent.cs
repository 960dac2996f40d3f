/*
 * Reports a new workflow with one field, document_id, which holds the hash of the workflow's own
 * ID.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using System.Collections.Generic;

namespace Zenranix.Modeler.Workflows.View.Analytics
{
    public class WorkflowCreatedAnalyticsEvent : IAnalyticsEvent
    {
        public string DocumentID { get; }

        public WorkflowCreatedAnalyticsEvent(Workflow workflow)
        {
            // Hashes the workflow's own ID directly, with no GetDocument() lookup and no "Unknown"
            // fallback.
            DocumentID = HashUtil.CreateSHA256Hash(workflow.ID.ToString());
        }

        public string EventType => "WORKFLOW_CREATED";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["document_id"] = DocumentID,
            };
        }
    }
}
