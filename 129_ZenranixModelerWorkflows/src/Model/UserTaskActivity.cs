/*
 * Shared model for user-task activities in a workflow: task page, name and description templates,
 * optional due date expression, user source, outcomes, boundary events, on-created event and
 * auto-assign flag. The constructor fills every required part with a default object, and the
 * setters reject null, so Check and the other members can call these parts directly. The task page
 * is kept in a private PageReference; TaskPage and TaskPageId read and write its PageId. Check
 * validates the activity's own parts and then each outcome, while Variables, Postprocess and
 * CollectUsages expose the templates, due date and page to rename, type-fixing and usage passes.
 */
namespace Zenranix.Modeler.Workflows.Model;

using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.Workflows.Expressions;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Workflows.Pages.Actions;
using Zenranix.ModelSDK.Client;

[SelectableElement]
[ModelClass("Workflows", "UserTaskActivity", SdkName = "Workflows$UserTaskActivity")]
public abstract class UserTaskActivity : WorkflowActivity, ITemplateContainer, IUseVariables, IPostprocess, IBoundaryEventContainer, IHasUsages
{
	public const bool DEFAULT_AUTO_ASSIGN_SINGLE_TARGET_USER = false;

	readonly UndoAware<PageReference> _taskPage;
	readonly UndoAware<StringTemplate> _taskName;
	readonly UndoAware<StringTemplate> _taskDescription;
	readonly UndoAware<MicroflowExpression> _dueDate;
	readonly UndoAware<UserSource> _userSource;
	readonly UndoAwareList<UserTaskOutcome> outcomes;
	readonly UndoAwareList<BoundaryEvent> boundaryEvents;
	readonly UndoAware<UserTaskEvent> _onCreatedEvent;
	readonly UndoAware<bool> _autoAssignSingleTargetUser;

	protected UserTaskActivity(Flow container) : base(container)
	{
		// Required parts start as fresh objects owned by this activity; only the due date starts
		// as null, because it is optional.
		_taskPage = new UndoAware<PageReference>(this, new PageReference(this));
		_taskName = new UndoAware<StringTemplate>(this, new StringTemplate(this));
		_taskDescription = new UndoAware<StringTemplate>(this, new StringTemplate(this));
		_dueDate = new UndoAware<MicroflowExpression>(this, null);
		_userSource = new UndoAware<UserSource>(this, new XPathBasedUserSource(this));
		outcomes = new UndoAwareList<UserTaskOutcome>(this);
		boundaryEvents = new UndoAwareList<BoundaryEvent>(this);
		_onCreatedEvent = new UndoAware<UserTaskEvent>(this, new NoEvent(this));
		// Starts false, the same value as DEFAULT_AUTO_ASSIGN_SINGLE_TARGET_USER.
		_autoAssignSingleTargetUser = new UndoAware<bool>(this, false);
	}

	/// <summary>
	/// Private and stored as "TaskPage"; public code changes the page through TaskPage or
	/// TaskPageId, which set PageId on this holder and do not replace it.
	/// </summary>
	[ModelProperty("TaskPage", RetentionType.Reference, IsPublic = true, SdkName = "taskPage")]
	PageReference TaskPageStorage
	{
		get { return _taskPage.Value; }
		set
		{
			// Same pattern as the other required parts: reject null, store the value, then make
			// this activity its container.
			if (value == null)
				throw new System.ArgumentNullException("value");

			_taskPage.Value = value;
			value.Container = this;
		}
	}

	[ModelProperty("Page", RetentionType.Internal)]
	public PageIdentifier OldTaskPageId { get; set; }

	[ModelProperty("TaskName", RetentionType.Reference, SdkName = "taskName")]
	public StringTemplate TaskName
	{
		get { return _taskName.Value; }
		set
		{
			if (value == null)
				throw new System.ArgumentNullException("value");

			_taskName.Value = value;
			value.Container = this;
		}
	}

	[ModelProperty("TaskDescription", RetentionType.Reference, SdkName = "taskDescription")]
	public StringTemplate TaskDescription
	{
		get { return _taskDescription.Value; }
		set
		{
			if (value == null)
				throw new System.ArgumentNullException("value");

			_taskDescription.Value = value;
			value.Container = this;
		}
	}

	[ModelProperty("DueDate", RetentionType.Reference, Optional = true, SdkName = "dueDate")]
	public MicroflowExpression DueDate
	{
		get { return _dueDate.Value; }
		set { _dueDate.Value = value; }
	}

	[ModelProperty("UserSource", RetentionType.Reference, SdkName = "userSource")]
	public UserSource UserSource
	{
		get { return _userSource.Value; }
		set
		{
			if (value == null)
				throw new System.ArgumentNullException("value");

			_userSource.Value = value;
			value.Container = this;
		}
	}

	/// <summary>
	/// List order matters: MoveOutcomeLeft and MoveOutcomeRight reorder it, and
	/// ThresholdCompletionCriteria counts its entries.
	/// </summary>
	[ModelProperty("Outcomes", RetentionType.Reference, SdkName = "outcomes", IsPublic = true, Mergeable = true)]
	public IList<UserTaskOutcome> Outcomes
	{
		get { return outcomes; }
	}

	[ModelProperty("BoundaryEvents", RetentionType.Reference, SdkName = "boundaryEvents", IsPublic = true)]
	public IList<BoundaryEvent> BoundaryEvents
	{
		get { return boundaryEvents; }
	}

	[ModelProperty("OnCreatedEvent", RetentionType.Reference, SdkName = "onCreatedEvent")]
	public UserTaskEvent OnCreatedEvent
	{
		get { return _onCreatedEvent.Value; }
		set
		{
			if (value == null)
				throw new System.ArgumentNullException("value");

			_onCreatedEvent.Value = value;
			value.Container = this;
		}
	}

	[ModelProperty("AutoAssignSingleTargetUser", RetentionType.Reference, SdkName = "autoAssignSingleTargetUser")]
	public bool AutoAssignSingleTargetUser
	{
		get { return _autoAssignSingleTargetUser.Value; }
		set { _autoAssignSingleTargetUser.Value = value; }
	}

	public Option<Page> TaskPage
	{
		get
		{
			// A null PageId returns before any resolution is attempted.
			var pageId = TaskPageStorage.PageId; return pageId == null ? null : pageId.Resolve<Page>(this);
		}
		// An empty option maps to the default identifier, which clears the page.
		set { TaskPageStorage.PageId = value.Select(p => p.Identifier).ValueOrDefault(); }
	}

	public PageIdentifier TaskPageId
	{
		get { return TaskPageStorage.PageId; }
		set { TaskPageStorage.PageId = value; }
	}

	public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
	{
		return WorkflowExpressionContext.CreateFullExpressionContext(this, expectedTypes);
	}

	public override string GetNamePrefix()
	{
		return "userTask";
	}

	/// <summary>
	/// Lazily yields one pointer per variable used in TaskName, then one per variable in
	/// TaskDescription; a name used in both gives two pointers. Each pointer reads its captured
	/// name and renames it only in the template it came from.
	/// </summary>
	public IEnumerable<Pointer<string>> Variables
	{
		get
		{
			foreach (var variableName in TaskName.GetUsedVariables()) {
				yield return PointerUtil.New(() => variableName, newName => TaskName.RenameVariable(variableName, newName));
			}
			foreach (var variableName in TaskDescription.GetUsedVariables()) {
				yield return PointerUtil.New(() => variableName, newName => TaskDescription.RenameVariable(variableName, newName));
			}
		}
	}

	public void Postprocess()
	{
		if (DueDate != null) {
			// The due date expression is post-processed with a context that expects a DateTime; a
			// missing due date is skipped.
			DueDate.PostProcess(CreateExpressionContext(DataType.DateTime));
		}
	}

	internal override void Check(IProblems problems)
	{
		base.Check(problems);

		// Order of checks: base activity, boundary events, page, name and description templates,
		// due date, user source, on-created event, then each outcome.
		this.CheckBoundaryEvents(problems);

		// Resolves the page directly from storage, so a missing PageId and an unresolved page both
		// give CE1834.
		var page = TaskPageStorage.PageId == null ? null : TaskPageStorage.PageId.Resolve<Page>(this);
		if (page == null) {
			problems.AddError(ProblemDescriptions.CE1834__PAGE_PROPERTY_IS_REQUIRED).AtProperty(this, "Page");
		}
		else if (page.GetPlatform() != SupportedPlatform.Web) {
			// A page for any platform other than Web gives CE6091, naming both platforms in lower
			// case.
			problems.AddError(ProblemDescriptions.CE6091__NAVIGATING_TO_PAGE_PAGE_NOT_SUPPORTED_IN_PLATFORM_CONTEXT(page.GetPlatform().ToLowerString(), SupportedPlatform.Web.ToLowerString())).AtProperty(this, "Page");
		}
		else {
			var expectedType = WorkflowDataTypes.UserTask;
			// Only a Web page reaches the signature check, which compares the page with the
			// user-task data type and the workflow's parameter entity.
			problems.AddErrorIfHasValue(WorkflowUtils.CheckPageSignature(page, expectedType, GetWorkflow().ParameterEntity)).AtProperty(this, "Page");

			foreach (var setTaskOutcomeClientAction in page.GetAllStorageObjects<SetTaskOutcomeClientAction>()) {
				// Each SetTaskOutcomeClientAction on the page must name an existing outcome value.
				// For example, with outcomes Approve and Reject, an action for Escalate gives
				// CE1863, once per offending action.
				if (!Outcomes.Select((UserTaskOutcome o) => o.Value).Contains(setTaskOutcomeClientAction.OutcomeValue)) {
					problems.AddError(ProblemDescriptions.CE1863__USER_TASK_PAGE_CONTAINS_INCOMPATIBLE_OUTCOMES(setTaskOutcomeClientAction.OutcomeValue)).AtProperty(this, "Page");
				}
			}
		}
		TaskName.Check(problems);
		TaskDescription.Check(problems);
		if (DueDate != null) {
			this.DueDate.Check(this, problems, "Due date");
		}
		this.UserSource.Check(problems);

		this.OnCreatedEvent.Check(problems);

		foreach (var o in this.Outcomes) {
			o.Check(problems);
		}
	}

	/// <summary>
	/// Left maps to MoveUp, that is, to an earlier position in Outcomes; Right maps to MoveDown.
	/// </summary>
	public void MoveOutcomeLeft(UserTaskOutcome outcome)
	{
		(this.outcomes as IList<UserTaskOutcome>).MoveUp(outcome);
	}

	public void MoveOutcomeRight(UserTaskOutcome outcome)
	{
		(this.outcomes as IList<UserTaskOutcome>).MoveDown(outcome);
	}

	public virtual void CollectUsages(AddUsageCallback addUsage)
	{
		// Reports the task page under "Task page" and, when one is set, the due date under "Due
		// date"; subclasses can override this to add more.
		if (TaskPageStorage != null) {
			TaskPageStorage.CollectUsages(addUsage, this, "Task page");
		}

		if (DueDate != null) {
			DueDate.CollectUsages(this, new UsagesInfo(addUsage), "Due date");
		}
	}
}
