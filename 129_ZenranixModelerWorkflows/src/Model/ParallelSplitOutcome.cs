/*
 * One outgoing path of a parallel split: it checks its index in the containing split's Outcomes
 * list to decide whether it can move, and hands each move to that split.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
	[ModelClass("Workflows", "ParallelSplitOutcome", SdkName = "Workflows$ParallelSplitOutcome")]
	public sealed class ParallelSplitOutcome : Outcome
	{
		internal ParallelSplitActivity Split
		{
			get { return (ParallelSplitActivity)Container; }
		}

		public override bool CanMoveLeft()
		{
			return Split.Outcomes.IndexOf(this) > 0;
		}

		public override bool CanMoveRight()
		{
			// With three outcomes the last has index 2, and 2 < 2 is false, so it cannot move
			// right.
			return Split.Outcomes.IndexOf(this) < Split.Outcomes.Count - 1;
		}

		public override void MoveLeft()
		{
			Split.MoveOutcomeLeft(this);
		}

		public override void MoveRight()
		{
			Split.MoveOutcomeRight(this);
		}

		public ParallelSplitOutcome(ParallelSplitActivity container) : base(container)
		{
		}
	}
}
