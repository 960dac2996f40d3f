using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Expressions;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Workflows.Model
{
	/// <summary>
	/// Stores user options in a workflow user task. It has a MultiInputCompletion object with information related to the selected
	/// user options (target user input, completion criteria)
	/// </summary>
	[ModelClass("Workflows", "MultiInputCompletion", SdkName = "Workflows$MultiInputCompletion")]
	[Obsolete("No need to identity anymore a UserTask with a field that points to a MultiInputCompletion since now we have the MultiUserTaskActivity class for that purpose")]
	public class OldMultiInputCompletion : OldUserTaskCompletion
	{
		/// <summary>
		/// Only an OldUserTask can own this completion, which links it to the legacy user-task
		/// model it is kept for.
		/// </summary>
		public OldMultiInputCompletion(OldUserTask container)
			: base(container)
		{
		}

		[ModelProperty("TargetUserInput", SdkName = "targetUserInput")]
		public TargetUserInput TargetUserInput { get; set; }

		[ModelProperty("CompletionCriteria", SdkName = "completionCriteria")]
		public UserTaskCompletionCriteria CompletionCriteria { get; set; }

		[ModelProperty("AwaitAllUsers", SdkName = "awaitAllUsers")]
		public bool AwaitAllUsers { get; set; }
	}

	/// <summary>
	/// Stores user options in a workflow user task. It has a SingleInputCompletion object with information related to the selected
	/// user options (target user input, completion criteria)
	/// </summary>
	[ModelClass("Workflows", "SingleInputCompletion", SdkName = "Workflows$SingleInputCompletion")]
	[Obsolete("No need to identity anymore a UserTask with a field that points to a SingleInputCompletion since now we have the SingleUserTaskActivity class for that purpose")]
	public sealed class OldSingleInputCompletion : OldUserTaskCompletion
	{
		public OldSingleInputCompletion(OldUserTask container)
			: base(container)
		{
		}
	}

	/// <summary>
	/// Represents a boundary event related to timers. It specifies a timer delay, and whether the timer is interrupting.
	/// </summary>
	[ModelClass("Workflows", "TimerBoundaryEvent", SdkName = "Workflows$TimerBoundaryEvent")]
	[Obsolete("Removed due to metamodel change that was required for the workflow. Please use (Non)InterruptingTimerBoundaryEvent instead.")]
	public class OldTimerBoundaryEvent : BoundaryEvent, ITemplateContainer, IPostprocess, IActionBoundaryEvent
	{
		/// <summary>
		/// Kept so projects that still hold this element can load; nothing in this class stops a
		/// new one being built.
		/// </summary>
		public OldTimerBoundaryEvent(IBoundaryEventContainer container)
			: base(container)
		{
		}

		/// <summary>
		/// Whether flow over this boundary event is interrupting with respect to the parent.
		/// </summary>
		[ModelProperty("IsInterrupting", SdkName = "isInterrupting", IsPublic = true)]
		public bool IsInterrupting { get; set; }

		/// <summary>
		/// The expression that defines the timer delay
		/// </summary>
		[ModelProperty("Delay", SdkName = "delay")]
		public MicroflowExpression Delay { get; set; }

		public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
		{
			// Delay is checked in the full workflow context, so it can use the same variables as
			// other workflow expressions.
			return WorkflowExpressionContext.CreateFullExpressionContext(this, expectedTypes);
		}

		#region IPostprocess Members

		public void Postprocess()
		{
			// Delay may be absent in stored projects, so the null check skips post-processing
			// rather than failing on load.
			Delay?.PostProcess(CreateExpressionContext(DataType.DateTime));
		}

		#endregion

		public override string GetNamePrefix()
		{
			return "Timer";
		}
	}

	[ModelClass("Workflows", "UserTask", SdkName = "Workflows$UserTask")]
	[Obsolete("Removed due to code refactoring to split the User Task into Single and Multi user task - WOR-1858")]
	public class OldUserTask : WorkflowActivity, ITemplateContainer, IUseVariables, IPostprocess
	{
		/// <summary>
		/// Plain list with no undo tracking, unlike the UndoAwareList used by
		/// ParallelSplitActivity.
		/// </summary>
		private readonly List<UserTaskOutcome> outcomes;

		public OldUserTask(Flow container)
			: base(container)
		{
			outcomes = new List<UserTaskOutcome>();
		}

		/// <summary>
		/// Connection to the page used for this task
		/// </summary>
		[ModelProperty("TaskPage", SdkName = "taskPage", IsPublic = true)]
		private PageReference TaskPageStorage { get; set; }

		/// <summary>
		/// Connection to the page used for this task.
		/// </summary>
		public Option<Page> TaskPage => TaskPageStorage.PageId?.Resolve(this);

		/// <summary>
		/// The name (a template) to assign to the UserTask
		/// </summary>
		[ModelProperty("TaskName", SdkName = "taskName")]
		public StringTemplate TaskName { get; set; }

		/// <summary>
		/// The description (a template) to assign to the UserTask.
		/// </summary>
		[ModelProperty("TaskDescription", SdkName = "taskDescription")]
		public StringTemplate TaskDescription { get; set; }

		/// <summary>
		/// An expression that defines the DueDate of the userTask.
		/// </summary>
		[ModelProperty("DueDate", SdkName = "dueDate", Optional = true)]
		public MicroflowExpression DueDate { get; set; }

		/// <summary>
		/// Gets or sets where to get the users that to assign the UserTask to.
		/// </summary>
		[ModelProperty("UserSource", SdkName = "userSource")]
		public UserSource UserSource { get; set; }

		/// <summary>
		/// Gets the options for the UserTask.
		/// </summary>
		[ModelProperty("Outcomes", SdkName = "outcomes", IsPublic = true, Mergeable = true)]
		public IList<UserTaskOutcome> Outcomes
		{
			get { return outcomes; }
		}

		/// <summary>
		/// The event that is fired once a userTask step is executed.
		/// </summary>
		[ModelProperty("OnCreatedEvent", SdkName = "onCreatedEvent")]
		public UserTaskEvent OnCreatedEvent { get; set; }

		/// <summary>
		/// Indicates whether the userTask should be automatically assigned if there is only 1 user the user task should be assigned to.
		/// </summary>
		[ModelProperty("AutoAssignSingleTargetUser", SdkName = "autoAssignSingleTargetUser")]
		public Boolean AutoAssignSingleTargetUser { get; set; }

		/// <summary>
		/// Represents the UserTask completion types. The completion could be single or mulit user. For each completion, there could be different criteria and completion options.
		/// </summary>
		[ModelProperty("UserTaskCompletion", RetentionType.Deprecated, SdkName = "userTaskCompletion")]
		public OldUserTaskCompletion OldUserTaskCompletion { get; set; }

		public override string GetNamePrefix()
		{
			return "userTask";
		}

		public PageIdentifier TaskPageId
		{
			// Raw identifier with no resolve step, usable where TaskPage would do page lookup.
			get { return TaskPageStorage.PageId; }
		}

		public IEnumerable<Pointer<string>> Variables
		{
			// Renaming through a returned pointer edits the template the name came from, so a name
			// used in both templates yields two pointers.
			get
			{
				foreach (string variableName in TaskName.GetUsedVariables())
				{
					yield return PointerUtil.New(() => variableName, newName => TaskName.RenameVariable(variableName, newName));
				}

				foreach (string variableName in TaskDescription.GetUsedVariables())
				{
					yield return PointerUtil.New(() => variableName, newName => TaskDescription.RenameVariable(variableName, newName));
				}
			}
		}

		public void Postprocess()
		{
			// DueDate is marked Optional, hence the null check; when set it must evaluate to a
			// DateTime.
			DueDate?.PostProcess(CreateExpressionContext(DataType.DateTime));
		}

		public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
		{
			return WorkflowExpressionContext.CreateFullExpressionContext(this, expectedTypes);
		}
	}

	[ModelClass("Workflows", "UserTaskCompletion", SdkName = "Workflows$UserTaskCompletion")]
	[Obsolete("Not needed to keep reference to the UserTaskCompletion since now we have the MultiUserTaskActivity to identify Multi User Tasks")]
	public abstract class OldUserTaskCompletion : DocumentObject<OldUserTask>
	{
		/// <summary>
		/// Protected so only the two completion subclasses can be built, each tied to an
		/// OldUserTask.
		/// </summary>
		protected OldUserTaskCompletion(OldUserTask container)
			: base(container)
		{
		}
	}
}
