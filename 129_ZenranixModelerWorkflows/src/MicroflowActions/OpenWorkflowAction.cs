using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Workflows.MicroflowActions
{
	/// <summary>
	/// Action to open the workflow management page.
	/// </summary>
	[UIName("Show workflow admin page"), AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
	[Storage.ModelClass("Microflows", "OpenWorkflowAction", SdkName = "Microflows$OpenWorkflowAction")]
	public sealed class OpenWorkflowAction : MicroflowAction, IUseVariables
	{
		/// <summary>
		/// Default value of the <see cref="WorkflowVariable"/> property.
		/// </summary>
		public const string DEFAULT_WORKFLOW_VARIABLE = "";

		/// <summary>
		/// Kept in an undo-aware holder, so an edit through the property can be undone like other
		/// model changes.
		/// </summary>
		private readonly UndoAware<string> _workflowVariable;

		#region IUseVariableBase implementation

		/// <summary>
		/// Returns all variable names used by this action.
		/// </summary>
		public IEnumerable<Pointer<string>> Variables
		{
			get
			{
				// An empty name yields no pointers, so variable renames skip this action until a
				// variable is chosen.
				return string.IsNullOrEmpty(WorkflowVariable)
					? Enumerable.Empty<Pointer<string>>()
					: new List<Pointer<string>>
					{
						PointerUtil.New(() => WorkflowVariable, v => WorkflowVariable = v),
					};
			}
		}

		#endregion

		/// <inheritdoc />
		public override void Check(IProblems problems)
		{
			// Base checks run first. The type check below runs only when a name is set, so the two
			// errors never show together.
			base.Check(problems);
			if (String.IsNullOrEmpty(WorkflowVariable))
			{
				problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
			}
			else if (!GetVariableType(WorkflowVariable).CanBeUsedAs(this, WorkflowDataTypes.Workflow))
			{
				// Passing the expected type's name lets the message say which type the variable
				// has to be.
				problems.AddError(ProblemDescriptions.CE1847__WRONG_WORKFLOW_TYPE(WorkflowDataTypes.Workflow.ToString())).At(this);
			}
		}

		/// <summary>
		/// Instantiates a new OpenWorkflowAction.
		/// </summary>
		public OpenWorkflowAction(ActionActivity container)
			: base(container)
		{
			_workflowVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_VARIABLE, false);
		}

		/// <summary>
		/// The name of the variable that holds the workflow. The object passed to this action must be of the type Workflow.
		/// </summary>
		[ModelProperty("WorkflowVariable", RetentionType.Required, SdkName = "workflowVariable")]
		public string WorkflowVariable
		{
			get { return _workflowVariable.Value; }
			set { _workflowVariable.Value = value; }
		}

		#region IHelpPageNameProvider implementation

		/// <summary>
		/// Return the page name(s) that should be used to construct the
		/// fully qualifying URL to the help page for this object.
		/// </summary>
		/// <returns>A string that identifies the context of this object.</returns>
		public override string GetHelpPageName()
		{
			// This name selects the help page and has to match an existing page.
			return "show-workflow-page";
		}

		#endregion
	}
}
