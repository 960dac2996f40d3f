/*
 * Marks a kind of remote entity source that is backed by a query. Unlike the base remote source,
 * it reports that access rule constraints are not supported.
 */
using Zenranix.Modeler.DomainModels.Capabilities;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "QueryBasedRemoteEntitySource", SdkName = "DomainModels$QueryBasedRemoteEntitySource")]
    public abstract class QueryBasedRemoteEntitySource : RemoteEntitySource
    {
        protected QueryBasedRemoteEntitySource(IEntity container) : base(container)
        {
        }

        public override bool SupportsAccessRuleConstraints => false;
    }
}
