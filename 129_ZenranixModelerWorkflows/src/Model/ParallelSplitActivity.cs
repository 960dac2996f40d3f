using System;
using System.Collections.Generic;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model
{
	[UINameAttribute("Parallel split")]
	[ModelClass("Workflows", "ParallelSplitActivity", SdkName = "Workflows$ParallelSplitActivity")]
	public sealed class ParallelSplitActivity : WorkflowActivity
	{
		private readonly UndoAwareList<ParallelSplitOutcome> outcomes;

		public override string GetNamePrefix()
		{
			return "split";
		}

		/// <summary>
		///  Moves the given outcome one level to the left.
		/// </summary>
		/// <param name="outcome">The outcome to be moved.</param>
		public void MoveOutcomeLeft(ParallelSplitOutcome outcome)
		{
			outcomes.MoveUp(outcome);
		}

		/// <summary>
		///  Moves the given outcome one level to the right.
		/// </summary>
		/// <param name="outcome">The outcome to be moved.</param>
		public void MoveOutcomeRight(ParallelSplitOutcome outcome)
		{
			outcomes.MoveDown(outcome);
		}

		internal override void Check(IProblems problems)
		{
			base.Check(problems);

			// With fewer than two paths the split has nothing to run in parallel; it is reported
			// as a problem, not blocked when editing.
			if (outcomes.Count < 2)
			{
				problems.AddError(ProblemDescriptions.CE1845__PARALLEL_SPLIT_SHOULD_HAVE_AT_LEAST_TWO_OUTGOING_PATHS).At(this);
			}

			// Outcomes are checked even after the count error, so every problem is reported at
			// once.
			foreach (var outcome in Outcomes)
			{
				outcome.Check(problems);
			}
		}

		#region Constructors

		public ParallelSplitActivity(Flow container) : base(container)
		{
			outcomes = new UndoAwareList<ParallelSplitOutcome>(this);
		}

		#endregion

		/// <summary>
		/// Gets the list of outcomes of this split.
		/// </summary>
		[ModelProperty("Outcomes", SdkName = "outcomes", IsPublic = true, Mergeable = true)]
		public IList<ParallelSplitOutcome> Outcomes
		{
			get { return outcomes; }
		}

		public override string GetHelpPageName()
		{
			return "parallel-split";
		}
	}
}
