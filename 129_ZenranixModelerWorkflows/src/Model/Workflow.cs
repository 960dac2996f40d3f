/*
 * Holds the model of a workflow document and keeps its parts consistent. Its title, parameter,
 * admin page reference, flow, name and description templates, due date, event handlers, allowed
 * roles and annotation live in undo-aware storage, and the setters attach each child to this
 * workflow. Check validates the whole workflow and feeds problems into one IProblems sink. Rescue
 * copies persistent ids from a same-named workflow in an old module onto this workflow, its
 * activities, their outcomes and their boundary events. A rename updates Title and WorkflowName
 * when they were empty or still derived from the old name.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Rescue;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Workflows.Expressions;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows", "Workflow", SdkName = "Workflows$Workflow")]
    public sealed class Workflow : NamedDocument, ITemplateContainer, IPostprocess, IAnnotatableWorkflowElement, IMaybePageProvider, IEventHandlerContainer, IHasPersistentId, INeedRescue, IHasUsages
    {
        #region Storage properties

        public const string DEFAULT_TITLE = "";

        /// <summary>
        /// Unlike the other storage fields this is a plain field, not an UndoAware wrapper. Each
        /// new instance gets a fresh Guid, which Rescue may later overwrite with the id of the
        /// matching old workflow.
        /// </summary>
        private Guid persistentId = Guid.NewGuid();

        private readonly UndoAware<string> _title;

        private readonly UndoAware<Parameter> _parameter;

        private readonly UndoAware<PageReference> _adminPage;

        private readonly UndoAware<Flow> _flow;

        private readonly UndoAware<StringTemplate> _workflowName;

        private readonly UndoAware<StringTemplate> _workflowDescription;

        private readonly UndoAware<MicroflowExpression> _dueDate;

        private readonly UndoAwareList<WorkflowEventHandler> onWorkflowEvent;

        /// <summary>
        /// Backs AllowedRoleIds, which hands out this list directly, so callers edit it in place;
        /// SetAllowedRoles replaces its whole contents.
        /// </summary>
        private readonly UndoAwareList<Zenranix.Modeler.Security.ModuleRoleIdentifier> allowedModuleRoleIds;

        private readonly UndoAware<Annotation> _annotation;

        #endregion

        #region Computed properties

        /// <summary>
        /// Never needs a null check on Parameter, because the constructor creates one and the
        /// Parameter setter rejects null.
        /// </summary>
        public Option<IEntity> ParameterEntity => Parameter.Entity;

        /// <summary>Admin page of workflow.</summary>
        public Option<Page> AdminPage
        {
            // When no page reference is stored, the null-conditional short-circuits and nothing is
            // resolved.
            get { return AdminPageId?.Resolve(this); }
            // An empty option turns into a null identifier, which the AdminPageId setter treats as
            // clearing the reference.
            set { AdminPageId = value.ValueOrDefault()?.Identifier; }
        }

        /// <summary>Admin page of workflow.</summary>
        public PageIdentifier AdminPageId
        {
            get
            {
                return AdminPageStorage?.PageId;
            }
            set
            {
                // A null id drops the stored reference entirely instead of keeping a PageReference
                // with an empty PageId.
                if (value == null)
                {
                    AdminPageStorage = null;
                    return;
                }

                // A new PageReference owned by this workflow replaces the old one rather than
                // changing the old one's PageId.
                AdminPageStorage = new PageReference(this) { PageId = value };
            }
        }

        // IMaybePageProvider
        Option<Page> IMaybePageProvider.GetPage() => AdminPage;

        /// <summary>
        /// Built from the module identifier and the current Name, so every rename gives a different
        /// identifier.
        /// </summary>
        public WorkflowIdentifier Identifier => new(this.GetModule().Identifier, Name);

        public Workflow GetWorkflow()
        {
            return this;
        }

        #endregion

        #region Obsolete properties

        [ModelProperty("WorkflowOnStateChangeEvent", RetentionType.Obsolete)]
        [Obsolete]
        public MicroflowEventHandler OldWorkflowOnStateChangeEvent { get; set; }

        [ModelProperty("UsertaskOnStateChangeEvent", RetentionType.Obsolete)]
        [Obsolete]
        public MicroflowEventHandler OldUserTaskOnStateChangeEvent { get; set; }

        /// <summary>Overview page of workflow.</summary>
        [ModelProperty("OverviewPage", RetentionType.Obsolete)]
        public PageIdentifier OldAdminPageId { get; set; }

        /// <summary>
        /// The old name must be read before the base call, because a successful base rename changes
        /// Name. Title or WorkflowName text is overwritten only when it is empty or equals the
        /// de-camel-cased old name. A value the user customised is left as it is.
        /// </summary>
        public override bool ObsoleteRename(ActionMode mode, string newName, bool confirm = true)
        {
            var oldName    = Name;
            // Title and WorkflowName are touched only after the base rename succeeds, and never
            // when the rename is only checked.
            var renameDone = base.ObsoleteRename(mode, newName, confirm);

            if (renameDone && mode != ActionMode.Check)
            {
                var oldDeCamelName = StringUtil.DeCamelCase(oldName, false);
                var newDeCamelName = StringUtil.DeCamelCase(Name, false);

                if (String.IsNullOrEmpty(Title) || Title == oldDeCamelName)
                {
                    Title = newDeCamelName;
                }

                if (String.IsNullOrEmpty(WorkflowName.Text) || WorkflowName.Text == oldDeCamelName)
                {
                    WorkflowName.Text = newDeCamelName;
                }
            }

            return renameDone;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a limited workflow expression context for the given expected types. Postprocess
        /// uses it with DateTime for the due date.
        /// </summary>
        public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
        {
            return WorkflowExpressionContext.CreateLimitedExpressionContext(this, expectedTypes);
        }

        public void Postprocess()
        {
            // The due date is optional; when it is set, it is post-processed as an expression that
            // is expected to yield a DateTime.
            DueDate?.PostProcess(CreateExpressionContext(DataType.DateTime));
        }

        /// <summary>
        /// Runs the base checks, then the admin page, parameter, templates, due date, duplicate
        /// names, the flow and the event handlers. Each part adds its own problems to the same
        /// sink.
        /// </summary>
        public override void Check(IProblems problems)
        {
            base.Check(problems);

            // Runs only when an admin page resolves. The parameter entity is passed so the page
            // signature can be compared with it.
            AdminPage.Do(
                page => CheckWorkflowAdminPage(problems, this, page.Identifier, "Admin page", ParameterEntity)
            );

            Parameter.Check(problems);
            WorkflowName.Check(problems);
            WorkflowDescription.Check(problems);
            DueDate?.Check(this, problems, "Due date");

            // Groups every named object stored under this workflow by Name. Each duplicated name
            // gives one error attached to all objects that share it. For example, two activities
            // both named Review give a single CE0495 error shown at both.
            foreach (var (duplicatename, duplicates) in GetAllStorageObjects<INamedDocumentObject>().DuplicatesAsDictionary(o => o.Name))
            {
                problems.AddError(ProblemDescriptions.CE0495__DUPLICATE_NAME(duplicatename))
                    .AtMany(duplicates);
            }

            Flow.Check(problems);

            // When WorkflowUtils.IsEnded reports the flow as ended, the workflow end is reported
            // as unreachable, and the error is attached to the workflow itself.
            if (WorkflowUtils.IsEnded(Flow))
            {
                problems.AddError(ProblemDescriptions.CE6689__ACTIVITY_IS_UNREACHABLE("Workflow end"))
                    .At(this);
            }

            foreach (var handler in OnWorkflowEvent)
            {
                // Each handler's microflow event handler is checked under the label used for error
                // placement.
                handler.MicroflowEventHandler.Check(problems, "Workflow event handler");
            }
        }

        /// <summary>
        /// Internal and static so other document objects can check an admin page property against
        /// their own parameter entity. Only one of the two errors can come up: a platform mismatch
        /// skips the signature check.
        /// </summary>
        internal static void CheckWorkflowAdminPage(IProblems problems, IDocumentObject documentObject, PageIdentifier pageIdentifier, string propertyName,
            Option<IEntity> parameterEntity)
        {
            var overviewPage = pageIdentifier.Resolve(documentObject);
            if (overviewPage.GetPlatform() != SupportedPlatform.Web)
            {
                problems.AddError(ProblemDescriptions.CE6091__NAVIGATING_TO_PAGE_PAGE_NOT_SUPPORTED_IN_PLATFORM_CONTEXT(
                        overviewPage.GetPlatform().ToLowerString(),
                        SupportedPlatform.Web.ToLowerString()
                    ))
                    .AtProperty(documentObject, propertyName);
            }
            else
            {
                // Adds an error only when CheckPageSignature returns one. The page must accept the
                // workflow data type together with the given parameter entity.
                problems.AddErrorIfHasValue(WorkflowUtils.CheckPageSignature(overviewPage, WorkflowDataTypes.Workflow, parameterEntity))
                    .AtProperty(documentObject, propertyName);
            }
        }

        /// <summary>
        /// Finds the old workflow by exact, case-sensitive name equality and takes the first match.
        /// When there is no match, every id keeps its fresh value.
        /// </summary>
        public void Rescue(IModule oldModule)
        {
            var oldWorkflow = oldModule.GetAllStorageObjects<Workflow>().FirstOrDefault(w => w.Name.Equals(this.Name));
            if (oldWorkflow == null)
            {
                return;
            }

            this.PersistentId = oldWorkflow.PersistentId;
            // Materialised once so that the per-activity name lookup below does not enumerate the
            // old workflow's storage again each time.
            var oldActivities = oldWorkflow.GetAllStorageObjects<WorkflowActivity>().ToList();
            foreach (var newActivity in this.GetAllStorageObjects<WorkflowActivity>())
            {
                // Activities are paired by name. A new activity with no same-named old activity
                // keeps its fresh id.
                var oldActivity = oldActivities.FirstOrDefault(a => a.Name.Equals(newActivity.Name));
                if (oldActivity == null)
                {
                    continue;
                }

                RescueActivity(newActivity, oldActivity);
            }
        }

        /// <summary>
        /// Copies the activity id in every case. Outcome ids are rescued only when the old and new
        /// activity have the same kind, for example a parallel split replaced by a user task copies
        /// no outcome ids. Boundary events are rescued in every case.
        /// </summary>
        private static void RescueActivity(WorkflowActivity newActivity, WorkflowActivity oldActivity)
        {
            newActivity.PersistentId = oldActivity.PersistentId;

            switch (oldActivity)
            {
                case ParallelSplitActivity oldSplitActivity when newActivity is ParallelSplitActivity newSplitActivity:
                    RescueParallelSplitOutcomes(newSplitActivity, oldSplitActivity);
                    break;
                case UserTaskActivity oldUserTaskActivity when newActivity is UserTaskActivity newUserTaskActivity:
                    RescueUserTaskOutcomes(newUserTaskActivity, oldUserTaskActivity);
                    break;
                case ConditionOutcomeActivity oldConditionActivity when newActivity is ConditionOutcomeActivity newConditionActivity:
                    RescueConditionOutcomes(newConditionActivity, oldConditionActivity);
                    break;
            }

            RescueBoundaryEvents(newActivity, oldActivity);
        }

        private static void RescueParallelSplitOutcomes(ParallelSplitActivity newActivity, ParallelSplitActivity oldActivity)
        {
            // Zip pairs outcomes by position and stops at the shorter list. If the new split has
            // three outcomes and the old one two, the first two get the old ids and the third
            // keeps its fresh id.
            foreach (var (newOutcome, oldOutcome) in newActivity.Outcomes.Zip(oldActivity.Outcomes, (n, o) => (n, o)))
            {
                newOutcome.PersistentId = oldOutcome.PersistentId;
            }
        }

        private static void RescueUserTaskOutcomes(UserTaskActivity newActivity, UserTaskActivity oldActivity)
        {
            var oldOutcomes = oldActivity.Outcomes;
            foreach (var newOutcome in newActivity.Outcomes)
            {
                // User task outcomes are matched by Value, not by position, so reordering them
                // still keeps their ids.
                var oldOutcome = oldOutcomes.FirstOrDefault(o => o.Value.Equals(newOutcome.Value));
                if (oldOutcome != null)
                {
                    newOutcome.PersistentId = oldOutcome.PersistentId;
                }
            }
        }

        /// <summary>
        /// Splits the outcomes by kind so that each kind is matched in its own way: void outcomes
        /// by position, boolean outcomes by value and enumeration outcomes by ValueId.
        /// </summary>
        private static void RescueConditionOutcomes(ConditionOutcomeActivity newActivity, ConditionOutcomeActivity oldActivity)
        {
            RescueVoidOutcomes(newActivity.Outcomes.OfType<VoidConditionOutcome>().ToList(), oldActivity.Outcomes.OfType<VoidConditionOutcome>().ToList());
            RescueBooleanOutcomes(newActivity.Outcomes.OfType<BooleanConditionOutcome>().ToList(), oldActivity.Outcomes.OfType<BooleanConditionOutcome>().ToList());
            RescueEnumOutcomes(newActivity.Outcomes.OfType<EnumerationValueConditionOutcome>().ToList(), oldActivity.Outcomes.OfType<EnumerationValueConditionOutcome>().ToList());
        }

        private static void RescueVoidOutcomes(List<VoidConditionOutcome> newOutcomes, List<VoidConditionOutcome> oldOutcomes)
        {
            // Void outcomes carry no value to match on, so they are paired by position up to the
            // shorter list.
            foreach (var (newOutcome, oldOutcome) in newOutcomes.Zip(oldOutcomes, (n, o) => (n, o)))
            {
                newOutcome.PersistentId = oldOutcome.PersistentId;
            }
        }

        private static void RescueBooleanOutcomes(List<BooleanConditionOutcome> newOutcomes, List<BooleanConditionOutcome> oldOutcomes)
        {
            foreach (var newOutcome in newOutcomes)
            {
                var oldOutcome = oldOutcomes.FirstOrDefault(o => o.Value.Equals(newOutcome.Value));
                if (oldOutcome != null)
                {
                    newOutcome.PersistentId = oldOutcome.PersistentId;
                }
            }
        }

        private static void RescueEnumOutcomes(List<EnumerationValueConditionOutcome> newOutcomes, List<EnumerationValueConditionOutcome> oldOutcomes)
        {
            foreach (var newOutcome in newOutcomes)
            {
                // Matched on the enumeration value identifier. A new outcome whose value has no
                // old counterpart keeps its fresh id.
                var oldOutcome = oldOutcomes.FirstOrDefault(o => o.ValueId.Equals(newOutcome.ValueId));
                if (oldOutcome != null)
                {
                    newOutcome.PersistentId = oldOutcome.PersistentId;
                }
            }
        }

        private static void RescueBoundaryEvents(WorkflowActivity newActivity, WorkflowActivity oldActivity)
        {
            var oldBoundaryEvents = oldActivity.GetAllStorageObjects<BoundaryEvent>();
            // Boundary events are paired by their storage order up to the shorter sequence. Any
            // extra new events keep their fresh ids.
            foreach (var (newBoundaryEvent, oldBoundaryEvent) in newActivity.GetAllStorageObjects<BoundaryEvent>().Zip(oldBoundaryEvents, (n, o) => (n, o)))
            {
                newBoundaryEvent.PersistentId = oldBoundaryEvent.PersistentId;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Every wrapper is owned by this workflow. Parameter, Flow and both templates start with
        /// default instances so that their non-null rule holds from the start; the admin page, due
        /// date and annotation start empty.
        /// </summary>
        public Workflow(IFolder container, string name) : base(container, name)
        {
            this._title = new UndoAware<string>(this, "");
            this._parameter = new UndoAware<Parameter>(this, new Parameter(this));
            this._adminPage = new UndoAware<PageReference>(this);
            this._flow = new UndoAware<Flow>(this, new Flow(this));
            this._workflowName = new UndoAware<StringTemplate>(this, new StringTemplate(this));
            this._workflowDescription = new UndoAware<StringTemplate>(this, new StringTemplate(this));
            this._dueDate = new UndoAware<MicroflowExpression>(this);
            this.onWorkflowEvent = new UndoAwareList<WorkflowEventHandler>(this);
            this.allowedModuleRoleIds = new UndoAwareList<Zenranix.Modeler.Security.ModuleRoleIdentifier>(this);
            this._annotation = new UndoAware<Annotation>(this);
        }

        /// <summary>
        /// Delegates with an empty name, so the name is set later by whoever uses this constructor.
        /// </summary>
        [UsedImplicitly]
        private Workflow(IFolder container) : this(container, string.Empty)
        {
        }

        #endregion

        #region Storage property accessors

        [ModelProperty("Title", RetentionType.Internal, SdkName = "title", IsPublic = true)]
        public string Title
        {
            get
            {
                return _title.Value;
            }
            set
            {
                _title.Value = value;
            }
        }

        [ModelProperty("PersistentId", RetentionType.Internal, SdkName = "persistentId", IsIdentifier = true)]
        public Guid PersistentId
        {
            get
            {
                return persistentId;
            }
            set
            {
                persistentId = value;
            }
        }

        [ModelProperty("Parameter", RetentionType.Internal, SdkName = "parameter", IsPublic = true)]
        public Parameter Parameter
        {
            get
            {
                return _parameter.Value;
            }
            set
            {
                // Required children reject null, and each stored child gets this workflow as its
                // Container so that it resolves back to the workflow.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _parameter.Value = value;
                value.Container = this;
            }
        }

        /// <summary>Admin page of workflow.</summary>
        [ModelProperty("AdminPage", RetentionType.Internal, SdkName = "adminPage", Optional = true)]
        private PageReference AdminPageStorage
        {
            get
            {
                return _adminPage.Value;
            }
            set
            {
                // The admin page is optional, so null is stored as is; only a real reference gets
                // its Container set.
                _adminPage.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Flow", RetentionType.Internal, SdkName = "flow", IsPublic = true)]
        public Flow Flow
        {
            get
            {
                return _flow.Value;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _flow.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("WorkflowName", RetentionType.Internal, SdkName = "workflowName")]
        public StringTemplate WorkflowName
        {
            get
            {
                return _workflowName.Value;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _workflowName.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("WorkflowDescription", RetentionType.Internal, SdkName = "workflowDescription")]
        public StringTemplate WorkflowDescription
        {
            get
            {
                return _workflowDescription.Value;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _workflowDescription.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("DueDate", RetentionType.Internal, SdkName = "dueDate", Optional = true)]
        public MicroflowExpression DueDate
        {
            get
            {
                return _dueDate.Value;
            }
            set
            {
                _dueDate.Value = value;
            }
        }

        [ModelProperty("OnWorkflowEvent", RetentionType.Internal, SdkName = "onWorkflowEvent")]
        public IList<WorkflowEventHandler> OnWorkflowEvent
        {
            get { return onWorkflowEvent; }
        }

        /// <summary>The module roles allowed to trigger instances of this workflow (the form's security group).</summary>
        [ModelProperty("AllowedModuleRoles", RetentionType.Internal, SdkName = "allowedModuleRoles", IsPublic = true)]
        public IList<Zenranix.Modeler.Security.ModuleRoleIdentifier> AllowedRoleIds
        {
            get { return allowedModuleRoleIds; }
        }

        /// <summary>
        /// Empties the list first, so the result holds exactly the given roles rather than adding
        /// to the current ones.
        /// </summary>
        public void SetAllowedRoles(IEnumerable<Zenranix.Modeler.Security.ModuleRoleIdentifier> roleIds)
        {
            allowedModuleRoleIds.Clear();
            allowedModuleRoleIds.AddRange(roleIds);
        }

        [ModelProperty("Annotation", RetentionType.Public, SdkName = "annotation", Optional = true)]
        public Annotation Annotation
        {
            get
            {
                return _annotation.Value;
            }
            set
            {
                _annotation.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        #endregion

        #region IHasUsages Members

        /// <summary>
        /// Reports usages only from the admin page reference and the due date expression, and skips
        /// each one when it is absent.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            if (AdminPageStorage != null)
            {
                AdminPageStorage.CollectUsages(addUsage, this, "Admin page");
            }

            if (DueDate != null)
            {
                DueDate.CollectUsages(this, new UsagesInfo(addUsage), "Due date");
            }
        }

        #endregion

        #region IHelpPageNameProvider Members

        public override string GetHelpPageName()
        {
            return "workflows";
        }

        #endregion
    }
}
