/*
 * Decision condition that calls a rule: its type is the called rule's return type, its variables
 * come from the rule call, and its check validates the call inside a server-side microflow.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "RuleSplitCondition", SdkName = "Microflows$RuleSplitCondition")]
	public sealed class RuleSplitCondition : SplitCondition
	{
		private RuleCall ruleCall;

		/// <summary>
		/// Unknown when the rule call has no microflow.
		/// </summary>
		public override DataType Type =>
			RuleCall.Microflow?.ReturnType ?? DataType.Unknown;

		public override IEnumerable<Pointer<string>> Variables =>
			UseVariablesUtil.GetVariables(RuleCall);

		/// <summary>
		/// Checks nothing outside a server-side microflow. Otherwise it validates the call as a
		/// Rule and adds an error when the selected rule is the microflow that holds this decision.
		/// </summary>
		public override void Check(IProblems problems)
		{
			var microflow = Container.GetMicroflow() as ServerSideMicroflow;
			if (microflow != null)
			{
				DocumentCallUtil.Check<Rule>(RuleCall, microflow, this, problems);
				if (RuleCall.Microflow == microflow)
				{
					problems.AddError(ProblemDescriptions.CE0140__SELECTED_RULE_CANNOT_BE_SAME_AS_RULE_OF_WHICH_THIS_DECISION_PART_OF).At(this);
				}
			}
		}

		public RuleSplitCondition(ExclusiveSplit container)
			: base(container)
		{
			ruleCall = new RuleCall(this);
		}

		[ModelProperty("RuleCall", RetentionType.Always, SdkName = "ruleCall")]
		public RuleCall RuleCall
		{
			get { return ruleCall; }
			// Rejects null and sets the new call's Container to this condition.
			set
			{
				if (value == null)
				{
					throw new System.ArgumentNullException(nameof(value));
				}

				ruleCall = value;
				value.Container = this;
			}
		}

		public override string GetHelpPageName()
		{
			return "decisions";
		}
	}
}
