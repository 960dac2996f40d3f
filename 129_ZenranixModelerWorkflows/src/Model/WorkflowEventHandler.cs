/*
 * Models an event handler attached to a workflow element, with a description, documentation, a
 * list of event types and an optional microflow handler. GetWorkflow looks one level up and
 * returns the owning workflow only when the container is a workflow element. Assigning a microflow
 * handler makes this object its container, so the handler resolves through this owner.
 * Documentation is a projected property, while the other properties are aggregated.
 */
using System.Collections.Generic;
using Zenranix.Modeler;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Common;


namespace Zenranix.Modeler.Workflows.Model
{
    [UIName("Event Handler")]
    [ModelClass("Workflows","WorkflowEventHandler", SdkName = "Workflows$WorkflowEventHandler")]
    public sealed class WorkflowEventHandler : DocumentObject<IDocumentObject>
    {
        public const string DEFAULT_DESCRIPTION = "";

        public const string DEFAULT_DOCUMENTATION = "";

        private readonly UndoAware<string> _description;

        private readonly UndoAware<MicroflowEventHandler> _microflowEventHandler;

        private readonly UndoAwareList<WorkflowEventType> eventTypes;

        private readonly UndoAware<string> _documentation;

        public Option<Workflow> GetWorkflow()
        {
            // Any other container type, and also a null container, gives Option.None rather than
            // an exception.
            if (!(this.Container is IWorkflowElement workflowElement))
            {
                return Option.None;
            }

            return workflowElement.GetWorkflow();
        }

        public WorkflowEventHandler(IDocumentObject container) : base(container)
        {
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION, false);
            _microflowEventHandler = new UndoAware<MicroflowEventHandler>(this, null);
            // The list is owned by this object, and EventTypes hands it out directly, so callers
            // edit it in place; there is no setter to replace it.
            eventTypes = new UndoAwareList<WorkflowEventType>(this);
            _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION, false);
        }

        [ModelProperty("Description", RetentionType.Aggregated, SdkName = "description")]
        public string Description
        {
            get => _description.Value;
            set => _description.Value = value;
        }

        [ModelProperty("MicroflowEventHandler", RetentionType.Aggregated, SdkName = "microflowEventHandler", Optional = true)]
        public MicroflowEventHandler MicroflowEventHandler
        {
            get => _microflowEventHandler.Value;
            set
            {
                // Null clears the handler; only a non-null value gets its Container set.
                _microflowEventHandler.Value = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        [ModelProperty("EventTypes", RetentionType.Aggregated, SdkName = "eventTypes")]
        public IList<WorkflowEventType> EventTypes => eventTypes;

        [ModelProperty("Documentation", RetentionType.Projected, SdkName = "documentation")]
        public string Documentation
        {
            get => _documentation.Value;
            set => _documentation.Value = value;
        }
    }
}
