/*
 * Restarts a workflow held in a microflow variable and records only the variable's name, in an
 * undo-aware field. Variables exposes that name through a pointer that reads and writes the
 * property. Check resolves the name's type through the enclosing WorkflowOperationAction, because
 * the operation sits inside that action.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.MicroflowActions
{
	/// <summary>
	/// Action to restart a workflow.
	/// </summary>
	[UIName("Restart workflow")]
	[Storage.ModelClass("Microflows", "RestartOperation", SdkName = "Microflows$RestartOperation")]
	public sealed class RestartOperation : WorkflowOperation, IWorkflowVariableOperation
	{
		/// <summary>
		/// Default value of the WorkflowVariable property.
		/// </summary>
		public const string DEFAULT_WORKFLOW_VARIABLE = "";

		/// <summary>
		/// Holds the variable name behind WorkflowVariable and starts out with an empty name.
		/// </summary>
		private readonly UndoAware<string> _workflowVariable;

		#region IUseVariableBase implementation

		/// <summary>
		/// Returns all variable names used by this action.
		/// </summary>
		public override IEnumerable<Pointer<string>> Variables
		{
			get
			{
				// With no name set, nothing is reported as used. Otherwise the single pointer lets
				// a caller rewrite the name, for example from "old" to "new", through the property
				// setter.
				return string.IsNullOrEmpty(WorkflowVariable)
					? Enumerable.Empty<Pointer<string>>()
					: new List<Pointer<string>>
					{
						PointerUtil.New(() => WorkflowVariable, v => WorkflowVariable = v),
					};
			}
		}

		#endregion

		#region WorkflowOperationAbstract overrides

		/// <inheritdoc />
		public override void Check(IProblems problems)
		{
			// A missing name is reported as required, and the type test is then skipped, so the
			// two errors never appear together.
			if (string.IsNullOrEmpty(WorkflowVariable))
			{
				problems.AddError(ProblemDescriptions.CE1825__WORKFLOW_PROPERTY_REQUIRED).At(this);
			}
			else if (!this.Container.GetVariableType(WorkflowVariable).CanBeUsedAs(this, WorkflowDataTypes.Workflow))
			{
				// The type comes from the container's variable lookup, not from the operation
				// itself.
				problems.AddError(ProblemDescriptions.CE1847__WRONG_WORKFLOW_TYPE(WorkflowDataTypes.Workflow.ToString())).At(this);
			}
		}
		/// <summary>
		/// Instantiates a new RestartOperation.
		/// </summary>
		public RestartOperation(WorkflowOperationAction container)
			: base(container)
		{
			_workflowVariable = new UndoAware<string>(this, DEFAULT_WORKFLOW_VARIABLE, false);
		}

		/// <summary>
		/// Workflow Variable
		/// </summary>
		[ModelProperty("WorkflowVariable", RetentionType.Required, SdkName = "workflowVariable")]
		public string WorkflowVariable
		{
			get { return _workflowVariable.Value; }
			set { _workflowVariable.Value = value; }
		}

		#endregion
	}
}
