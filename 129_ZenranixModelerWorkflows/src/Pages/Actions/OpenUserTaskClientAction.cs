/*
 * Page client action that opens the workflow user task held by a page variable in the action's
 * context. Check reports an error when no variable usable as a WorkflowUserTask object is
 * available. On export, WriteActionConfig registers an openUserTask runtime operation carrying the
 * two flags and writes its id, and WriteArgMap passes the found variable as the $object argument.
 * Both export methods look the variable up again rather than keeping it.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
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
/// Opens the user task the current user is assigned to.
/// </summary>
/// <remarks>
/// <b>Note:</b> this action is only available in workflows
/// </remarks>
[ForbiddenOffline]
[SupportedOn(FeatureContext.Workflows)]
[UINameAttribute("Show user task page")]
[ModelClass("Forms", "OpenUserTaskClientAction", SdkName = "Pages$OpenUserTaskClientAction")]
public sealed class OpenUserTaskClientAction : ClientAction, IOpenUserTask
{
	public const bool DEFAULT_ASSIGN_ON_OPEN = true;

	public const bool DEFAULT_OPEN_WHEN_ASSIGNED = false;

	private readonly UndoAware<bool> _assignOnOpen;

	private readonly UndoAware<bool> _openWhenAssigned;

	protected override string ActionType => "callExternalAction";

	public override void Check(IProblems problems)
	{
		base.Check(problems);
		// Uses the same lookup as WriteArgMap, so a passing check means the $object argument can
		// be written.
		if (!this.FindVariableOfType(DataType.Object(WorkflowModuleIdentifiers.WorkflowUserTask)).HasValue)
		{
			problems.AddError(ProblemDescriptions.CE1843__A_WORKFLOW_ACTION_MUST_BE_PLACED_IN_DATA_CONTAINER_CONNECTED_TO(this.Type(), WorkflowModuleIdentifiers.WorkflowUserTask.FullName)).At(this);
		}
	}

	protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
	{
		// The flags go into the operation config as bool.ToString text, "True" or "False"; the id
		// returned by the registry is written as operationId.
		string text = runtimeOperationRegistry.Register("openUserTask", new Dictionary<string, IEnumerable<string>> { { "Object", new List<string> { DataType.Object(WorkflowModuleIdentifiers.WorkflowUserTask).ToStorage() } } }, new Dictionary<string, object>
		{
			{
				"AssignOnOpen",
				AssignOnOpen.ToString()
			},
			{
				"OpenWhenAssigned",
				OpenWhenAssigned.ToString()
			}
		}, this, context);
		writer.WriteProperty("operationId", text);
	}

	protected override void WriteArgMap(JsonWriter writer, IExportContext context)
	{
		// Do runs only when a variable was found; with none, no $object parameter is written, a
		// case Check reports as an error.
		this.FindVariableOfType(DataType.Object(WorkflowModuleIdentifiers.WorkflowUserTask)).Do(delegate(PageVariable variable)
		{
			ClientAction.WriteParameter("$object", variable.GetExportId(context), variable.GetExportSource(), writer);
		});
	}

	public OpenUserTaskClientAction(IActionContainer container)
		: base(container)
	{
		_assignOnOpen = new UndoAware<bool>(this, true);
		// Created without an explicit initial value, unlike AssignOnOpen, which starts true.
		_openWhenAssigned = new UndoAware<bool>(this);
	}

	/// <summary>
	/// Whether to assign the user task to the a user on open. Defaults to <code>true</code>.
	/// </summary>
	[ModelProperty("AssignOnOpen", RetentionType.Exported, SdkName = "assignOnOpen")]
	public bool AssignOnOpen
	{
		get
		{
			return _assignOnOpen.Value;
		}
		set
		{
			_assignOnOpen.Value = value;
		}
	}

	/// <summary>
	/// If the user task is already assigned and it is possible to open it, whether to open it anyway.
	/// </summary>
	[ModelProperty("OpenWhenAssigned", RetentionType.Exported, SdkName = "openWhenAssigned")]
	public bool OpenWhenAssigned
	{
		get
		{
			return _openWhenAssigned.Value;
		}
		set
		{
			_openWhenAssigned.Value = value;
		}
	}

	/// <summary>
	/// Resolved once for the type from the service locator and shared by every instance.
	/// </summary>
	private static readonly IRuntimeOperationRegistry runtimeOperationRegistry = ServiceLocator.ObsoleteResolve<IRuntimeOperationRegistry>();
}
