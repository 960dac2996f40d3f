/*
 * Stored state of a rule call inside a rule split condition: the rule identifier and its parameter
 * mappings. Both are held in undo-aware wrappers owned by this object.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
    // Generated from RuleCall
    public sealed partial class RuleCall : Zenranix.Modeler.Common.DocumentObject<Zenranix.Modeler.Microflows.RuleSplitCondition>, IFlowCall<Zenranix.Modeler.Microflows.Rule>
    {
        private readonly UndoAware<RuleIdentifier> _ruleId;
        private readonly UndoAwareList<Zenranix.Modeler.Microflows.RuleCallParameterMapping> parameterMappings;
        public RuleCall(Zenranix.Modeler.Microflows.RuleSplitCondition container) : base(container)
        {
            // The rule identifier starts at its default, and the mapping list starts empty.
            _ruleId = new UndoAware<RuleIdentifier>(this, default(RuleIdentifier), false);
            parameterMappings = new UndoAwareList<Zenranix.Modeler.Microflows.RuleCallParameterMapping>(this, false);
        }
        // <summary>
        // SDK name: rule
        // </summary>
        [ModelProperty("Microflow", RetentionType.MinimumExcludeContext, SdkName="rule", Optional=true)]
        public RuleIdentifier RuleId
        {
            get
            {
                return _ruleId.Value;
            }
            set
            {
                // A null identifier is allowed, and TargetFlow then resolves to null.
                _ruleId.Value = value;
            }
        }
        // <summary>
        // SDK name: parameterMappings
        // </summary>
        [ModelProperty("ParameterMappings", RetentionType.MinimumExcludeContext, SdkName="parameterMappings")]
        public IList<Zenranix.Modeler.Microflows.RuleCallParameterMapping> ParameterMappings
        {
            get
            {
                // Returns the live list itself, so changes made through it apply to this call
                // directly.
                return parameterMappings;
            }
        }
    }
}
