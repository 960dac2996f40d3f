/*
 * Abstract base for workflow tasks that owns an ordered, undo-tracked list of task outcomes. Check
 * runs the base activity checks and then each outcome's own name check. Move requests from an
 * outcome are forwarded here and applied to the list. Moving left maps to MoveUp, which goes to a
 * lower index, and moving right maps to MoveDown.
 */
using System.Collections.Generic;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Workflows.Model
{
	/// <summary>
	/// Base class for all the types of workflow tasks.
	/// </summary>
	[ModelClass("Workflows", "WorkflowTask", SdkName = "Workflows$WorkflowTask")]
	public abstract class WorkflowTask : WorkflowActivity
	{
		internal static readonly NameConfig NameConfig = NameConfig.Strict;

		private readonly UndoAwareList<WorkflowTaskOutcome> outcomes;

		public override string ToString()
		{
			return Caption;
		}

		internal override void Check(IProblems problems)
		{
			base.Check(problems);

			foreach (var outcome in Outcomes)
			{
				outcome.Check(problems);
			}
		}

		public void MoveOutcomeLeft(WorkflowTaskOutcome outcome)
		{
			outcomes.MoveUp(outcome);
		}

		public void MoveOutcomeRight(WorkflowTaskOutcome outcome)
		{
			outcomes.MoveDown(outcome);
		}

		protected WorkflowTask(Flow container)
			: base(container)
		{
			// The list belongs to this task and is returned directly by Outcomes, so outcomes are
			// added, removed and reordered through this one list.
			outcomes = new UndoAwareList<WorkflowTaskOutcome>(this);
		}

		/// <summary>
		/// Gets the list of all the available outcomes of the task.
		/// </summary>
		[ModelProperty("Outcomes", SdkName = "outcomes", IsPublic = true, Mergeable = true)]
		public IList<WorkflowTaskOutcome> Outcomes
		{
			get { return outcomes; }
		}
	}
}
