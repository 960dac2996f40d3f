/*
 * Behaviour of a rule call used as a split condition, mirroring MicroflowCall but with a Rule as
 * target. It resolves the rule identifier, creates and stores rule-call mappings, and delegates
 * renaming and variable collection to FlowCallUtil. It has no queue and reports only the rule as a
 * usage.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using System.Collections.Generic;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "RuleCall", SdkName = "Microflows$RuleCall")]
    public sealed partial class RuleCall : DocumentObject<RuleSplitCondition>, IFlowCall<Rule>, IUseVariable, IHasUsages
    {
        public Rule Microflow
        {
            get
            {
                // Resolves through the project without a null check. TargetFlow checks the
                // identifier first.
                return GetProject().Resolve<Rule>(RuleId);
            }
        }

        public string Title
        {
            // A fixed caption, unlike MicroflowCall, which takes its title from the target.
            get { return "Call rule"; }
        }

        /// <summary>
        /// Resolves the Rule which is targeted by this rule split condition.
        /// </summary>
        /// <value>The rule.</value>
        public Rule TargetFlow
        {
            // A null result makes CheckParameters return true and makes Check report the missing
            // rule.
            get { return RuleId == null ? null : IdentifierUtil.Resolve<Rule>(RuleId, this); }
        }

        System.Collections.Generic.IEnumerable<IParameterMapping> IFlowCall<Rule>.ParameterMappings
        {
            get { return this.ParameterMappings; }
        }

        public void ClearParameterMappings()
        {
            this.ParameterMappings.Clear();
        }

        public void AddParameterMapping(IParameterMapping mapping)
        {
            // The cast throws InvalidCastException for any mapping that is not a
            // RuleCallParameterMapping.
            this.ParameterMappings.Add((RuleCallParameterMapping) mapping);
        }

        public override string ToString()
        {
            return (RuleId?.ToString()) ?? "";
        }

        public IParameterMapping CreateParameterMapping(string parameterName, MicroflowExpression argument)
        {
            // The mapping is bound to the current RuleId and is not added. Callers pass it to
            // AddParameterMapping.
            return new RuleCallParameterMapping(this, new RuleParameterIdentifier(RuleId, parameterName), argument);
        }

        public void RenameVariable(string oldName, string newName)
        {
            FlowCallUtil.RenameVariable(this, oldName, newName);
        }

        public System.Collections.Generic.IList<string> GetUsedVariables()
        {
            return FlowCallUtil.GetUsedVariables(this.ParameterMappings);
        }

        void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
        public void CollectUsages(UsagesInfo usages)
        {
            // Only the rule reference is recorded here, with no module-role flag.
            usages.AddUsage(this, RuleId, "Rule");
        }
    }
}
