/*
 * Page client action that opens an admin page for the workflow held by a page variable in the
 * action's context. The admin page is stored as a PageIdentifier and resolved on demand through
 * DefaultPage. Check needs both a Workflow-typed variable and a page id, and passes the id to
 * Workflow.CheckWorkflowAdminPage for further validation. On export it registers an openWorkflow
 * operation whose config names the page, its single parameter and a location derived from the page
 * layout. The page is also reported as a usage and as an indirect navigation target.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.RuntimeOperationSchemas;
using Zenranix.Modeler.Workflows.Model;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Workflows.Pages.Actions;

/// <summary>
/// Opens the workflow admin page for a particular workflow.
/// </summary>
/// <remarks>
/// <b>Note:</b> this action is only available in workflows
/// </remarks>
[ForbiddenOffline]
[SupportedOn(FeatureContext.Workflows)]
[UINameAttribute("Show workflow admin page")]
[ModelClass("Forms", "OpenWorkflowClientAction", SdkName = "Pages$OpenWorkflowClientAction")]
public sealed class OpenWorkflowClientAction : ClientAction, IIndirectNavigationsProvider, IHasUsages, IStorageObject
{
	private readonly UndoAware<PageIdentifier> _defaultPageId;

	protected override string ActionType => "callExternalAction";

	public Page DefaultPage
	{
		get
		{
			PageIdentifier defaultPageId = DefaultPageId;
			// A missing id yields null without resolving.
			if (!(defaultPageId == null))
			{
				return defaultPageId.Resolve(this);
			}
			return null;
		}
		set
		{
			// Setting null clears the id.
			DefaultPageId = value?.Identifier;
		}
	}

	public override void Check(IProblems problems)
	{
		base.Check(problems);
		if (!this.FindVariableOfType(DataType.Object(WorkflowModuleIdentifiers.Workflow)).HasValue)
		{
			problems.AddError(ProblemDescriptions.CE1843__A_WORKFLOW_ACTION_MUST_BE_PLACED_IN_DATA_CONTAINER_CONNECTED_TO(this.Type(), WorkflowModuleIdentifiers.Workflow.FullName)).At(this);
		}
		// The branches are exclusive: the admin-page check runs only when an id is set, so it is
		// never passed null.
		if (DefaultPageId == null)
		{
			problems.AddError(ProblemDescriptions.CE1834__PAGE_PROPERTY_IS_REQUIRED).AtProperty(this, "Admin page");
		}
		else
		{
			Workflow.CheckWorkflowAdminPage(problems, this, DefaultPageId, "Admin page", Option.None);
		}
	}

	protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
	{
		// Expects a set, resolvable DefaultPageId, the state Check asks for; Single throws unless
		// the resolved page declares exactly one parameter.
		string text = runtimeOperationRegistry.Register("openWorkflow", new Dictionary<string, IEnumerable<string>> { { "Object", new List<string> { DataType.Object(WorkflowModuleIdentifiers.Workflow).ToStorage() } } }, new Dictionary<string, object>
		{
			{
				"PageName",
				DefaultPageId.ToString()
			},
			{
				"ParameterName",
				DefaultPage.Parameters.Single().Name
			},
			{
				"Location",
				GetLayoutType(DefaultPage)
			}
		}, this, context);
		writer.WriteProperty("operationId", text);
	}

	/// <summary>
	/// Maps the page layout to a runtime location; pages without a layout, and layout types
	/// other than modal or popup, open as "content".
	/// </summary>
	private static string GetLayoutType(Page page)
	{
		if (!(page.LayoutCall.Layout is Layout layout))
		{
			return "content";
		}
		return layout.LayoutType switch
		{
			LayoutType.ModalPopup => "modal-popup", 
			LayoutType.Popup => "popup", 
			_ => "content", 
		};
	}

	protected override void WriteArgMap(JsonWriter writer, IExportContext context)
	{
		this.FindVariableOfType(DataType.Object(WorkflowModuleIdentifiers.Workflow)).Do(delegate(PageVariable variable)
		{
			ClientAction.WriteParameter("$object", variable.GetExportId(context), variable.GetExportSource(), writer);
		});
	}

	IEnumerable<IDocument> IIndirectNavigationsProvider.GetIndirectNavigations()
	{
		// Materialised with ToList before yielding; only non-app-store workflows from source or
		// protected modules count. Every such workflow is listed, followed by the admin page,
		// which is null when no id is set.
		List<Workflow> list = base.GetProject().GetDocuments<Workflow>(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.NotFromAppStore).ToList();
		foreach (Workflow item in list)
		{
			yield return item;
		}
		yield return DefaultPage;
	}

	public OpenWorkflowClientAction(IActionContainer container)
		: base(container)
	{
		_defaultPageId = new UndoAware<PageIdentifier>(this);
	}

	/// <summary>
	/// The workflow admin page to open.
	/// </summary>
	[ModelProperty("DefaultPage", RetentionType.Identifier, SdkName = "defaultPage", Optional = true)]
	public PageIdentifier DefaultPageId
	{
		get
		{
			return _defaultPageId.Value;
		}
		set
		{
			_defaultPageId.Value = value;
		}
	}

	public void CollectUsages(AddUsageCallback addUsage)
	{
		// Records the page id under the label "Admin page", the same label Check uses for its
		// errors.
		addUsage.Invoke(this, DefaultPageId, "Admin page");
	}

	/// <summary>
	/// Resolved once for the type from the service locator and shared by every instance.
	/// </summary>
	private static readonly IRuntimeOperationRegistry runtimeOperationRegistry = ServiceLocator.ObsoleteResolve<IRuntimeOperationRegistry>();
}
