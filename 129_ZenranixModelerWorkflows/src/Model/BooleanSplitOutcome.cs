using System;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model
{
	/// <summary>
	/// Exclusive split outcome for a Boolean condition.
	/// </summary>
	[ModelClass("Workflows", "BooleanSplitOutcome", SdkName = "Workflows$BooleanSplitOutcome")]
	public sealed class BooleanSplitOutcome : ExclusiveSplitOutcome
	{
		public const bool DEFAULT_VALUE = false;

		private readonly UndoAware<bool> _value;

		internal ExclusiveSplitActivity Split
		{
			get
			{
				// Assumes the container is always an exclusive split; the constructor only accepts
				// one.
				return (ExclusiveSplitActivity)Container;
			}
		}

		/// <summary>
		/// Gets the caption of this outcome.
		/// </summary>
		internal override string Caption
		{
			get
			{
				return Value ? "true" : "false";
			}
		}

		/// <summary>
		/// Perfoms model consistency checks, reports discovered problems if any.
		/// </summary>
		/// <param name="problems"></param>
		internal override void Check(IProblems problems)
		{
			// Type mismatch is only reported when the condition type is known, so an unresolved
			// condition raises no wrong-outcome error.
			if (Split.ConditionType.IsKnown)
			{
				if (!Split.ConditionType.IsBoolean)
					problems.AddError(ProblemDescriptions.CE6675__WRONG_FLOW_OUTCOME).At(this);
			}

			// Two boolean outcomes on one split may not share a value, so at most one true and one
			// false outcome pass the check.
			if (Split.Outcomes.OfType<BooleanSplitOutcome>().Any(o => o != this && o.Value == Value))
				problems.AddError(ProblemDescriptions.CE6676__FLOW_OUTCOME_ALREADY_USED).At(this);
		}

		public BooleanSplitOutcome(ExclusiveSplitActivity container)
			: base(container)
		{
			_value = new UndoAware<bool>(this, DEFAULT_VALUE);
		}

		/// <summary>
		/// Value to test to execute this outcome.
		/// </summary>
		[ModelProperty("Value", SdkName = "value", IsPublic = true)]
		public bool Value
		{
			get
			{
				return _value.Value;
			}
			set
			{
				_value.Value = value;
			}
		}
	}
}
