using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Workflows.MicroflowActions
{
	/// <summary>
	/// Action to open a user task page.
	/// </summary>
	[UIName("Show user task page"), AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
	[Storage.ModelClass("Microflows", "OpenUserTaskAction", SdkName = "Microflows$OpenUserTaskAction")]
	public sealed class OpenUserTaskAction : MicroflowAction, IUseVariables, IOpenUserTask
	{
		/// <summary>
		/// Default value of the <see cref="UserTaskVariable"/> property.
		/// </summary>
		public const string DEFAULT_USER_TASK_VARIABLE = "";
		/// <summary>
		/// Default value of the <see cref="AssignOnOpen"/> property.
		/// </summary>
		public const bool DEFAULT_ASSIGN_ON_OPEN = true;
		/// <summary>
		/// Default value of the <see cref="OpenWhenAssigned"/> property.
		/// </summary>
		public const bool DEFAULT_OPEN_WHEN_ASSIGNED = false;

		/// <summary>
		/// Each setting is kept in an undo-aware holder, so a change made through the property can
		/// be undone with the rest of the model edit.
		/// </summary>
		private readonly UndoAware<string> _userTaskVariable;
		private readonly UndoAware<bool> _assignOnOpen;
		private readonly UndoAware<bool> _openWhenAssigned;

		#region IUseVariableBase implementation

		/// <summary>
		/// Returns all variable names used by this action.
		/// </summary>
		public IEnumerable<Pointer<string>> Variables
		{
			get
			{
				// An unset variable yields no pointers, so a rename of variables never visits this
				// action while the property is empty. Otherwise the one pointer both reads and
				// writes the property, so a rename updates it in place.
				return string.IsNullOrEmpty(UserTaskVariable)
					? Enumerable.Empty<Pointer<string>>()
					: new List<Pointer<string>>
					{
						PointerUtil.New(() => UserTaskVariable, v => UserTaskVariable = v),
					};
			}
		}

		#endregion

		/// <inheritdoc />
		public override void Check(IProblems problems)
		{
			// The base checks run first, and the variable checks below only add to them.
			base.Check(problems);
			// A missing name and a wrong type are exclusive: the type is only looked up once a
			// name is present, so an empty name gives one error, never two.
			if (String.IsNullOrEmpty(this.UserTaskVariable))
			{
				// No user task variable defined.
				problems.AddError(ProblemDescriptions.CE1832__USER_TASK_PROPERTY_REQUIRED).At(this);
			}
			else if (!GetVariableType(this.UserTaskVariable).CanBeUsedAs(this, WorkflowDataTypes.UserTask))
			{
				// The expected type's name goes into the message so the user sees which type the
				// variable must have.
				problems.AddError(ProblemDescriptions.CE1833__WRONG_USER_TASK_TYPE(WorkflowDataTypes.UserTask.ToString())).At(this);
			}
		}

		/// <summary>
		/// Instantiates a new OpenUserTaskAction.
		/// </summary>
		public OpenUserTaskAction(ActionActivity container)
			: base(container)
		{
			// The defaults give a new action with no variable, which assigns the task on open and
			// opens it only when it is not yet assigned.
			_userTaskVariable = new UndoAware<string>(this, DEFAULT_USER_TASK_VARIABLE, false);
			_assignOnOpen = new UndoAware<bool>(this, DEFAULT_ASSIGN_ON_OPEN, false);
			_openWhenAssigned = new UndoAware<bool>(this, DEFAULT_OPEN_WHEN_ASSIGNED, false);
		}

		/// <summary>
		/// The name of the variable that separates the workflow user tasks in. The object passed to this action must be of the type WorkflowUserTask.
		/// </summary>
		[ModelProperty("UserTaskVariable", RetentionType.Required, SdkName = "userTaskVariable")]
		public string UserTaskVariable
		{
			get { return _userTaskVariable.Value; }
			set { _userTaskVariable.Value = value; }
		}

		/// <summary>
		/// Automaticaly put the task in the 'InProgress' state when opening.
		/// </summary>
		[ModelProperty("AssignOnOpen", RetentionType.Required, SdkName = "assignOnOpen")]
		public bool AssignOnOpen
		{
			get { return _assignOnOpen.Value; }
			set { _assignOnOpen.Value = value; }
		}

		/// <summary>
		/// Opens the page when the object is already assigned to the current user.
		/// </summary>
		[ModelProperty("OpenWhenAssigned", RetentionType.Required, SdkName = "openWhenAssigned")]
		public bool OpenWhenAssigned
		{
			get { return _openWhenAssigned.Value; }
			set { _openWhenAssigned.Value = value; }
		}

		#region IHelpPageNameProvider implementation

		/// <summary>
		/// Return the page name(s) that should be used to construct the
		/// fully qualifying URL to the help page for this object.
		/// </summary>
		/// <returns>A string that identifies the context of this object.</returns>
		public override string GetHelpPageName()
		{
			// This name selects the help page for the action and must match a page that exists
			// there.
			return "show-task-page";
		}

		#endregion
	}
}
