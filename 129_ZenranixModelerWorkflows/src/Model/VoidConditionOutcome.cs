/*
 * Condition outcome with the fixed caption "Nothing". It adds no state beyond what its
 * ConditionOutcomeActivity container and base class provide.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows", "VoidConditionOutcome", SdkName = "Workflows$VoidConditionOutcome")]
    public sealed class VoidConditionOutcome : ConditionOutcome
    {
        internal override string Caption
        {
            get
            {
                return "Nothing";
            }
        }

        public VoidConditionOutcome(ConditionOutcomeActivity container) : base(container)
        {
        }
    }
}
