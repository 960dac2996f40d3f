/*
 * Abstract remote entity source whose SupportsAccessRuleConstraints is an auto-property with no
 * initializer, so it reports false.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "QueryBasedRemoteEntitySource", SdkName = "DomainModels$QueryBasedRemoteEntitySource")]
    public abstract class QueryBasedRemoteEntitySource : RemoteEntitySource
    {
        protected QueryBasedRemoteEntitySource(IEntity container)
            : base(container)
        {}

        public override bool SupportsAccessRuleConstraints { get; }
    }
}
