/*
 * Abstract source for associations that come from a remote schema; subclasses give the remote ID,
 * the remote name and documentation. RemoteAssociationsCreator reads RemoteId to skip schema
 * associations that already exist on an entity.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClassAttribute("DomainModels", "RemoteAssociationSource", SdkName = "DomainModels$RemoteAssociationSource")]
    public abstract class RemoteAssociationSource : AssociationSource
    {
        public abstract string RemoteId { get; }

        public abstract string GetRemoteName();

        public abstract ElementDocumentation GetDocumentation();

        protected RemoteAssociationSource(AbstractAssociation container) : base(container)
        {
        }

    }
}
