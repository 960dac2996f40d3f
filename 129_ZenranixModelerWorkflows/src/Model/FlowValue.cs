/*
 * Abstract base for values carried by a Flow: each subtype supplies a display caption and an
 * internal equality test against another FlowValue.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows", "FlowValue", SdkName = "Workflows$FlowValue")]
    public abstract class FlowValue : DocumentObject<Flow>
    {
        protected FlowValue(Flow container) : base(container)
        {
        }

        public abstract string ToCaption();
        internal abstract bool IsEqualTo(FlowValue otherValue);
    }
}
