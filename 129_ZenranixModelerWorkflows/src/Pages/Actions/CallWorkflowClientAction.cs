/*
 * Models a page action that starts a workflow. It keeps an undo-aware reference to the workflow
 * together with commit, close-page and optional confirmation settings. Check validates these
 * settings, and export writes them for the client. During export, WriteActionConfig registers a
 * "callWorkflow" runtime operation and writes the returned token along with the flags. WriteArgMap
 * then binds the workflow's parameter object from a page variable whose entity type matches.
 * GetTargetId and CollectUsages both expose the same workflow reference to callers that track
 * references.
 */
namespace Zenranix.Modeler.Workflows.Pages.Actions
{
    using System.Collections.Generic;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Undo;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.WebUI;
    using Zenranix.Modeler.WebUI.Forms.Actions;
    using Zenranix.Modeler.WebUI.Forms.Commons;
    using Zenranix.Modeler.WebUI.Forms.Exporter;
    using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
    using Zenranix.Modeler.WebUI.Forms.Widgets;
    using Zenranix.Modeler.WebUI.RuntimeOperationSchemas;
    using Zenranix.Modeler.Workflows.Model;
    using Newtonsoft.Json;

    /// <summary>
    /// The attributes give the UI name "Call workflow", limit the action to the page/snippet
    /// feature context, mark it forbidden offline, and store it in the "Forms" model as
    /// CallWorkflowClientAction.
    /// </summary>
    [UIName("Call workflow")]
    [SupportedOn(FeatureContext.PageSnippet)]
    [ForbiddenOffline]
    [ModelClass("Forms", "CallWorkflowClientAction", SdkName = "Pages$CallWorkflowClientAction")]
    public sealed class CallWorkflowClientAction : ClientAction, IHasUsages
    {
        /// <summary>
        /// The constructor seeds new actions with these defaults, so a fresh action both closes the
        /// page and commits.
        /// </summary>
        public const bool DEFAULT_CLOSE_PAGE = true;

        public const bool DEFAULT_COMMIT = true;

        /// <summary>
        /// Resolved once for the type through the service locator and shared by every instance;
        /// WriteActionConfig uses it to register the runtime operation.
        /// </summary>
        private static readonly IRuntimeOperationRegistry runtimeOperationRegistry = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<IRuntimeOperationRegistry>();

        protected override string ActionType => "callExternalAction";

        private readonly UndoAware<WorkflowIdentifier> _workflowId;

        /// <summary>
        /// The getter resolves the stored identifier against this element and yields null when no
        /// identifier is set; the setter stores the workflow's Identifier, and assigning null
        /// clears the reference.
        /// </summary>
        internal Workflow Workflow
        {
            get => this.WorkflowId?.Resolve(this);
            set => this.WorkflowId = value?.Identifier;
        }

        /// <summary>
        /// Marked optional in the model, so a null identifier can be stored; Check reports it as
        /// CE1825 rather than refusing it here.
        /// </summary>
        [ModelProperty("Workflow", RetentionType.Reference, SdkName = "workflow", Optional = true)]
        public WorkflowIdentifier WorkflowId
        {
            get => _workflowId.Value;
            set => _workflowId.Value = value;
        }

        [ModelProperty("ClosePage", RetentionType.Reference, SdkName = "closePage")]
        public bool ClosePage
        {
            get => _closePage.Value;
            set => _closePage.Value = value;
        }

        /// <summary>
        /// Whether to commit the workflow context object before the workflow is called. Defaults to <code>true</code>.
        /// </summary>
        [ModelProperty("Commit", RetentionType.Reference, SdkName = "commit")]
        public bool Commit
        {
            get => _commit.Value;
            set => _commit.Value = value;
        }

        [ModelProperty("ConfirmationInfo", RetentionType.Value, SdkName = "confirmationInfo", Optional = true)]
        public ConfirmationInfo ConfirmationInfo
        {
            get => _confirmationInfo.Value;
            // A new value gets this action as its Container so it knows its owner; assigning null
            // only clears the field.
            set
            {
                _confirmationInfo.Value = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            // Check runs in a fixed order: base checks, the required workflow, then the
            // parameter-object variable, and finally the confirmation settings.
            if (this.WorkflowId == null)
                problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).AtProperty(this, "workflow");

            // When the identifier does not resolve to a workflow, the parameter check is skipped
            // rather than reported.
            var workflow = this.WorkflowId.Resolve(this);
            if (workflow == null)
                return;

            // Runs only when the workflow has a parameter entity. For example, with parameter
            // entity X, a page variable of object type X must be reachable from this action;
            // otherwise CE1843 names the action type and X's full name.
            workflow.ParameterEntity.Do(entity =>
            {
                if (!PageVariableUtil.FindVariableOfType(this, DataType.Object(entity)).HasValue)
                {
                    problems.AddError(ProblemDescriptions.CE1843__A_WORKFLOW_ACTION_MUST_BE_PLACED_IN_DATA_CONTAINER_CONNECTED_TO(this.Type(), entity.FullName)).At(this);
                }
            });

            // The label "Confirmation" is passed as a lambda, so it is produced only when the
            // confirmation check needs it.
            this.ConfirmationInfo?.Check(problems, () => "Confirmation");
        }

        public IIdentifier GetTargetId()
        {
            return this.WorkflowId;
        }

        protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
        {
            // Registers the operation with two typed inputs, "Object" as the workflow's parameter
            // entity and "Objects" as any object list, plus the workflow name as a constant. The
            // returned token becomes "operationId". "commit" is always written, "closePage" only
            // when true, and confirmation properties only when set.
            var nameToken = runtimeOperationRegistry.Register("callWorkflow", new Dictionary<string, IEnumerable<string>>()
                {
                    { "Object", new List<string>{ DataType.Object(this.WorkflowId.Resolve(this).Parameter.EntityId).ToStorage() }},
                    { "Objects", new List<string>{ DataType.AnyObjectList.ToStorage() }}
                },
                new Dictionary<string, object>()
                {
                    { "WorkflowName", this.WorkflowId.ToString() }
                },
                this,
                context);

            writer.WriteProperty("operationId", nameToken);
            writer.WriteProperty("commit", Commit);
            writer.WritePropertyIfTrue("closePage", ClosePage);
            ConfirmationInfo?.WritePropertiesObject(writer, context);
        }

        protected override void WriteArgMap(JsonWriter writer, IExportContext context)
        {
            // Writes the "$object" argument from the page variable matching the parameter entity;
            // if no such variable exists, no argument is written.
            PageVariableUtil.FindVariableOfType(this, DataType.Object(this.WorkflowId.Resolve(this).Parameter.EntityId)).Do(variable =>
            {
                WriteParameter("$object", variable.GetExportId(context), variable.GetExportSource(), writer);
            });
        }

        public override string ToString()
        {
            // Gives "Call workflow 'X'" when a workflow X is set and plain "Call workflow"
            // otherwise.
            return "Call workflow" + (this.WorkflowId != null ? $" '{this.WorkflowId}'" : "");
        }

        private readonly UndoAware<bool> _closePage;
        private readonly UndoAware<bool> _commit;
        private readonly UndoAware<ConfirmationInfo> _confirmationInfo;

        /// <summary>
        /// Each undo-aware field is owned by this action; the initial values are no workflow,
        /// closePage true, commit true and no confirmation.
        /// </summary>
        public CallWorkflowClientAction(IActionContainer container) : base(container)
        {
            _workflowId = new UndoAware<WorkflowIdentifier>(this, null);
            _closePage = new UndoAware<bool>(this, DEFAULT_CLOSE_PAGE);
            _commit = new UndoAware<bool>(this, DEFAULT_COMMIT);
            _confirmationInfo = new UndoAware<ConfirmationInfo>(this, null);
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Reports the workflow reference under the label "Workflow"; the final lambda always
            // returns true.
            addUsage(this, this.WorkflowId, "Workflow", null, () => true);
        }
    }
}
