/*
 * Exclusive split outcome selected by an enumeration value. It stores an undo-tracked reference to
 * that value, shows the value's name as its caption, and reports the value as a usage. Check first
 * requires a value and stops if there is none. It then flags the outcome when the split's
 * condition type is known but is not an enumeration, and when another enumeration outcome of the
 * same split uses the same value.
 */
using System;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model
{
	/// <summary>
	/// Exclusive split outcome for an enumeration condition.
	/// </summary>
	[ModelClass("Workflows", "EnumerationValueSplitOutcome", SdkName = "Workflows$EnumerationValueSplitOutcome")]
	public sealed class EnumerationValueSplitOutcome : ExclusiveSplitOutcome, IHasUsages
	{
		private readonly UndoAware<EnumerationValueIdentifier> _valueId;

		/// <summary>
		/// Gets the enumeration value corresponding to this outcome.
		/// </summary>
		[ModelProperty("Value", SdkName = "value", IsPublic = true)]
		public EnumerationValueIdentifier ValueId
		{
			get
			{
				return _valueId.Value;
			}
			set
			{
				// Null is rejected, so once a value is set it cannot be cleared through this
				// property.
				if (value == null)
					throw new ArgumentNullException("value");
				
				_valueId.Value = value;
			}
		}

		internal override string Caption
		{
			get
			{
				// An outcome without a value shows an empty caption instead of failing.
				return ValueId?.Name ?? "";
			}
		}

		internal override void Check(IProblems problems)
		{
			if (ValueId == null)
			{
				problems.AddError(ProblemDescriptions.CE6674__FLOW_OUTCOME_IS_REQUIRED).At(this);
				return;
			}

			// When the condition type is not yet known, the type check is skipped and only the
			// duplicate check runs.
			if (Split.ConditionType.IsKnown)
			{
				if (!Split.ConditionType.IsEnumeration)
					problems.AddError(ProblemDescriptions.CE6675__WRONG_FLOW_OUTCOME).At(this);
			}

			// Each outcome runs this check itself. With two outcomes on the same value, both are
			// reported.
			if (Split.Outcomes.OfType<EnumerationValueSplitOutcome>().Any(o => o != this && o.ValueId == ValueId))
				problems.AddError(ProblemDescriptions.CE6676__FLOW_OUTCOME_ALREADY_USED).At(this);
        }

        public EnumerationValueSplitOutcome(ExclusiveSplitActivity container)
			: base(container)
		{
			// The value is created without an explicit default, which is why Check handles a
			// missing value.
			_valueId = new UndoAware<EnumerationValueIdentifier>(this);
		}

		/// <summary>
		/// The usage is recorded under "Value", the same name as the model property.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, ValueId, "Value");
		}
	}
}
