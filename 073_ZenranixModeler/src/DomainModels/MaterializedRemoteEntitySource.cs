/*
 * Abstract remote entity source that adds one thing: it reports that access rule constraints are
 * supported, fixed to true at construction.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "MaterializedRemoteEntitySource", SdkName = "DomainModels$MaterializedRemoteEntitySource")]
    public abstract class MaterializedRemoteEntitySource : RemoteEntitySource
    {
        protected MaterializedRemoteEntitySource(IEntity container)
            : base(container)
        {}

        public override bool SupportsAccessRuleConstraints { get; } = true;
    }
}
