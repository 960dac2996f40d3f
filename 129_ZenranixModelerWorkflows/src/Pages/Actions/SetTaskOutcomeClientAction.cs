/*
 * Page client action that completes the workflow user task held by a page variable, using a chosen
 * outcome. The outcome is stored as its string value in OutcomeValue; the Outcome property maps
 * that value back to a UserTaskOutcome by searching the project's workflows. Check requires a
 * non-empty value and a user-task variable. Export registers a setTaskOutcome operation with the
 * value, writes its id with the commit and close-page flags, and passes the found variable as
 * $object; visibility is further limited by a constraint from WorkflowUtils.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.RuntimeOperationSchemas;
using Zenranix.Modeler.Workflows.Model;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Workflows.Pages.Actions;

/// <summary>
/// Sets the user task outcome and completes it.
/// </summary>
/// <remarks>
/// <b>Note:</b> this action is only available in workflows
/// </remarks>
[ForbiddenOffline]
[SupportedOn(FeatureContext.Workflows)]
[UINameAttribute("Complete user task")]
[ModelClass("Forms", "SetTaskOutcomeClientAction", SdkName = "Pages$SetTaskOutcomeClientAction")]
public sealed class SetTaskOutcomeClientAction : ClientAction
{
	public const string DEFAULT_OUTCOME_VALUE = "";

	public const bool DEFAULT_CLOSE_PAGE = true;

	public const bool DEFAULT_COMMIT = true;

	private readonly UndoAware<string> _outcomeValue;

	private readonly UndoAware<bool> _closePage;

	private readonly UndoAware<bool> _commit;

	/// <summary>
	/// Stored under the model name Outcome with Persisted retention and no SdkName; the current
	/// selection is kept by value in OutcomeValue.
	/// </summary>
	[ModelProperty("Outcome", RetentionType.Persisted)]
	[Obsolete]
	public UserTaskOutcomeIdentifier OldOutcomeId { get; set; }

	protected override string ActionType => "callExternalAction";

	public override void Check(IProblems problems)
	{
		base.Check(problems);
		// Null and empty both count as missing; both errors can be reported for the same action.
		if (string.IsNullOrEmpty(OutcomeValue))
		{
			problems.AddError(ProblemDescriptions.CE1830__OUTCOME_PROPERTY_REQUIRED).At(this);
		}
		if (!this.FindVariableOfType(DataType.Object(WorkflowModuleIdentifiers.WorkflowUserTask)).HasValue)
		{
			problems.AddError(ProblemDescriptions.CE1843__A_WORKFLOW_ACTION_MUST_BE_PLACED_IN_DATA_CONTAINER_CONNECTED_TO(this.Type(), WorkflowModuleIdentifiers.WorkflowUserTask.FullName)).At(this);
		}
	}

	protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
	{
		// Besides the single user-task object, the operation declares an Objects parameter typed
		// as any object list.
		string text = runtimeOperationRegistry.Register("setTaskOutcome", new Dictionary<string, IEnumerable<string>>
		{
			{
				"Object",
				new List<string> { DataType.Object(WorkflowModuleIdentifiers.WorkflowUserTask).ToStorage() }
			},
			{
				"Objects",
				new List<string> { DataType.AnyObjectList.ToStorage() }
			}
		}, new Dictionary<string, object> { 
		{
			"Outcome",
			OutcomeValue
		} }, this, context);
		writer.WriteProperty("operationId", text);
		// The flags follow operationId in the action config; the outcome itself travels in the
		// registered operation's config.
		writer.WritePropertyIfTrue("commit", Commit);
		writer.WritePropertyIfTrue("closePage", ClosePage);
	}

	protected override void WriteArgMap(JsonWriter writer, IExportContext context)
	{
		// Same lookup as Check; with no matching variable nothing is written for $object.
		this.FindVariableOfType(DataType.Object(WorkflowModuleIdentifiers.WorkflowUserTask)).Do(delegate(PageVariable variable)
		{
			ClientAction.WriteParameter("$object", variable.GetExportId(context), variable.GetExportSource(), writer);
		});
	}

	public override Option<MicroflowExpression> AdditionalVisibilityConstraint => WorkflowUtils.GetAdditionalVisibilityConstraint(this);

	public SetTaskOutcomeClientAction(IActionContainer container)
		: base(container)
	{
		// Initial values match the constants: empty outcome, close page and commit both on.
		_outcomeValue = new UndoAware<string>(this, "");
		_closePage = new UndoAware<bool>(this, true);
		_commit = new UndoAware<bool>(this, true);
	}

	/// <summary>
	/// The outcome of the user task.
	/// </summary>
	[ModelProperty("OutcomeValue", RetentionType.Identifier, SdkName = "outcomeValue")]
	public string OutcomeValue
	{
		get
		{
			return _outcomeValue.Value;
		}
		set
		{
			_outcomeValue.Value = value;
		}
	}

	/// <summary>
	/// The user task outcome with the value <see cref="OutcomeValue"/>: the first one in the app's
	/// workflows, or null when none has it. Setting it stores the outcome's value.
	/// </summary>
	public UserTaskOutcome Outcome
	{
		get
		{
			var value = OutcomeValue;
			// For an empty value it returns null without scanning; otherwise it searches all
			// modules, app-store ones included, and the first outcome with an equal value wins, so
			// two outcomes sharing a value resolve to whichever is enumerated first.
			return string.IsNullOrEmpty(value)
				? null
				: GetProject().GetDocuments<Workflow>(ModuleTypeFilter.All, AppStoreModuleFilter.All, false)
					.SelectMany(workflow => workflow.GetAllStorageObjects<UserTaskOutcome>())
					.FirstOrDefault(outcome => outcome.Value == value);
		}
		// Assigning null stores the empty default, which Check then reports as a missing outcome.
		set { OutcomeValue = value?.Value ?? DEFAULT_OUTCOME_VALUE; }
	}

	/// <summary>
	/// Whether to close the page after executing this activity. Defaults to <code>true</code>.
	/// </summary>
	[ModelProperty("ClosePage", RetentionType.Identifier, SdkName = "closePage")]
	public bool ClosePage
	{
		get
		{
			return _closePage.Value;
		}
		set
		{
			_closePage.Value = value;
		}
	}

	/// <summary>
	/// Whether to commit changes to the user task when executing this activity. Defaults to <code>true</code>.
	/// </summary>
	[ModelProperty("Commit", RetentionType.Identifier, SdkName = "commit")]
	public bool Commit
	{
		get
		{
			return _commit.Value;
		}
		set
		{
			_commit.Value = value;
		}
	}

	/// <summary>
	/// Resolved once for the type from the service locator and shared by every instance.
	/// </summary>
	private static readonly IRuntimeOperationRegistry runtimeOperationRegistry = ServiceLocator.ObsoleteResolve<IRuntimeOperationRegistry>();
}
