/*
 * Flow value that stands for no outcome: its caption is an empty string, and it equals any other
 * NoValue because it has no state to compare.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows", "NoValue", SdkName = "Workflows$NoValue")]
    public sealed class NoValue : FlowValue
    {
        public override string ToCaption()
        {
            return string.Empty;
        }

        internal override bool IsEqualTo(FlowValue otherValue)
        {
            return otherValue is NoValue;
        }

        public NoValue(Flow container) : base(container)
        {
        }
    }
}
