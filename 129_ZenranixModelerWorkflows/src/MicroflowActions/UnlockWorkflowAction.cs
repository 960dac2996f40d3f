using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View.MicroflowActions;

namespace Zenranix.Modeler.Workflows.MicroflowActions
{
	/// <summary>
	/// Action to unlock a workflow.
	/// </summary>
	[UIName("Unlock workflow"), AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
	[Storage.ModelClass("Microflows", "UnlockWorkflowAction", SdkName = "Microflows$UnlockWorkflowAction")]
	public sealed class UnlockWorkflowAction : MicroflowAction, ILockAndUnlockWorkflowAction
	{
		/// <summary>
		/// Default value of the ResumeAllPausedWorkflows property.
		/// </summary>
		public const bool DEFAULT_RESUME_ALL_PAUSED_WORKFLOWS = true;

		/// <summary>
		/// The selection holds either a definition chosen by name or a variable holding a
		/// definition. Which one it is decides how the action is checked.
		/// </summary>
		private readonly UndoAware<WorkflowDefinitionSelection> _workflowSelection;
		private readonly UndoAware<bool> _resumeAllPausedWorkflows;

		/// <inheritdoc />
		[CanBeNull]
		public Workflow Workflow
		{
			// This yields null when the selection is by variable or when the identifier no longer
			// resolves. The name check below relies on that.
			get { return (WorkflowSelection as WorkflowDefinitionNameSelection)?.WorkflowId?.Resolve<Workflow>(this); }
			set
			{
				// Setting a definition replaces any variable selection, and null clears the
				// selection entirely.
				WorkflowSelection = value == null
					? null
					: new WorkflowDefinitionNameSelection(this) { WorkflowId = value.Identifier };
			}
		}

		/// <inheritdoc />
		public string WorkflowVariable
		{
			get
			{
				// A selection by name reads as an empty string here, not null.
				var selection = WorkflowSelection as WorkflowDefinitionObjectSelection;
				return selection == null ? "" : selection.WorkflowDefinitionVariable;
			}
			set
			{
				// Setting a variable name replaces a selection by name. Only null clears the
				// selection, so an empty string still makes a selection by variable, which then
				// fails the check.
				WorkflowSelection = value == null
					? null
					: new WorkflowDefinitionObjectSelection(this) { WorkflowDefinitionVariable = value };
			}
		}

		#region MicroflowActionAbstract overrides
		
		/// <inheritdoc />
		public override void Check(IProblems problems)
		{
			base.Check(problems);

			// Each kind of selection is checked its own way, and a missing selection gets the same
			// "required" error.
			switch (WorkflowSelection)
			{
				case WorkflowDefinitionNameSelection _:
					// A definition that no longer resolves is reported as missing, the same as one
					// never set.
					if (Workflow == null)
					{
						problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
					}
					break;
				case WorkflowDefinitionObjectSelection _:
					if (string.IsNullOrEmpty(WorkflowVariable))
					{
						problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
					}
					else if (!GetVariableType(WorkflowVariable).CanBeUsedAs(this, WorkflowDataTypes.WorkflowDefinition))
					{
						problems.AddError(ProblemDescriptions.CE1847__WRONG_WORKFLOW_TYPE(WorkflowDataTypes.WorkflowDefinition.ToString())).At(this);
					}
					break;
				case null:
					problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
					break;
			}
		}

		#endregion

		/// <summary>
		/// An object to identify a workflow in a Workflow Management Page.
		/// This should only be used for model upgrading. Use <see cref="WorkflowSelection"/> for normal code.
		/// </summary>
		[ModelProperty("Workflow", RetentionType.Internal)]
		public WorkflowIdentifier OldWorkflowIdentifier { get; set; }
		
		/// <summary>
		/// Instantiates a new UnlockWorkflowAction.
		/// </summary>
		public UnlockWorkflowAction(ActionActivity container)
			: base(container)
		{
			// No selection at first, so a new action fails its check until a definition or a
			// variable is chosen.
			_workflowSelection = new UndoAware<WorkflowDefinitionSelection>(this, null, false);
			_resumeAllPausedWorkflows = new UndoAware<bool>(this, DEFAULT_RESUME_ALL_PAUSED_WORKFLOWS, false);
		}

		/// <summary>
		/// An object to identify a workflow in a Workflow Management Page.
		/// </summary>
		[ModelProperty("WorkflowSelection", RetentionType.Required, Optional = true, SdkName = "workflowSelection")]
		public WorkflowDefinitionSelection WorkflowSelection
		{
			get { return _workflowSelection.Value; }
			set
			{
				// The container is set after storing the value, so the new selection belongs to
				// this action. Resolving by identifier and looking up variable types go through
				// this action.
				_workflowSelection.Value = value;

				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		/// <summary>
		/// Whether all paused workflow instances of the same workflow definitions should be resumed when unlocking. If false, only the specific instance is resumed.
		/// </summary>
		[ModelProperty("ResumeAllPausedWorkflows", RetentionType.Required, SdkName = "resumeAllPausedWorkflows")]
		public bool ResumeAllPausedWorkflows
		{
			get { return _resumeAllPausedWorkflows.Value; }
			set { _resumeAllPausedWorkflows.Value = value; }
		}
		
		#region IHelpPageNameProvider implementation

		/// <summary>
		/// Return the page name(s) that should be used to construct the
		/// fully qualifying URL to the help page for this object.
		/// </summary>
		/// <returns>A string that identifies the context of this object.</returns>
		public override string GetHelpPageName()
		{
			return "unlock-workflow";
		}

		#endregion
	}
}
