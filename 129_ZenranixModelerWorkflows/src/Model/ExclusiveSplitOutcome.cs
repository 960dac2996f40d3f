/*
 * Abstract base for outcomes of an exclusive split. Subclasses provide the caption and the
 * consistency check. This class decides and performs left and right moves from the outcome's
 * position in the owning split's outcome list.
 */
using System;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
	/// <summary>
	/// Base class for exclusive split outcome types.
	/// </summary>
	[ModelClass("Workflows", "ExclusiveSplitOutcome", SdkName = "Workflows$ExclusiveSplitOutcome")]
	public abstract class ExclusiveSplitOutcome : Outcome
	{
		internal abstract string Caption { get; }

		internal abstract void Check(IProblems problems);

		/// <summary>
		/// The cast requires the container to be an ExclusiveSplitActivity, which the protected
		/// constructor enforces.
		/// </summary>
		internal ExclusiveSplitActivity Split
		{
			get
			{
				return (ExclusiveSplitActivity)Container;
			}
		}

		public override bool CanMoveLeft()
		{
			return Split.Outcomes.IndexOf(this) > 0;
		}

		public override bool CanMoveRight()
		{
			// With three outcomes, those at index 0 and 1 can move right and the one at index 2
			// cannot.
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

		protected ExclusiveSplitOutcome(ExclusiveSplitActivity container)
			: base(container)
		{
		}
	}
}
