/*
 * Defines an exclusive split condition that calls a rule through a RuleCall. Its type is the
 * return type of the called microflow and its variables come from the call. Its check validates
 * the call inside the enclosing server-side microflow and refuses a rule that calls itself.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Microflows
{
    [ModelClassAttribute("Microflows", "RuleSplitCondition")]
    public class RuleSplitCondition : SplitCondition
    {
        public RuleSplitCondition(ExclusiveSplit container) : base(container)
        {
            // The RuleCall is created at once, so Type, Variables and Check can dereference it
            // without a null check.
            RuleCall = new RuleCall(this);
        }

        [ModelPropertyAttribute("RuleCall", RetentionType.Default)]
        public RuleCall RuleCall { get; set; }

        public override DataType Type
        {
            get
            {
                var call = RuleCall;
                // Until a microflow is chosen on the call, the condition type is DataType.Unknown.
                if (call.Microflow == null)
                {
                    return DataType.Unknown;
                }
                return call.Microflow.ReturnType; 
            }
        }

        public override IEnumerable<Pointer<string>> Variables
        {
            get { return UseVariablesUtil.GetVariables(RuleCall); }
        }

        public override void Check(IProblems problems)
        {
            // Every check is skipped when the container's microflow is not a ServerSideMicroflow.
            ServerSideMicroflow microflow = Container.GetMicroflow() as ServerSideMicroflow;
            if (microflow != null)
            {
                FlowCallUtil.Check(RuleCall, microflow, this, problems);
                // A rule whose decision calls that same rule is reported with CE0140.
                if (RuleCall.Microflow == microflow)
                {
                    problems.AddError(ProblemDescriptions.CE0140__SELECTED_RULE_CANNOT_BE_SAME_AS_RULE_OF_WHICH_THIS_DECISION_PART_OF).At(this);
                }
            }
        }
    }
}
