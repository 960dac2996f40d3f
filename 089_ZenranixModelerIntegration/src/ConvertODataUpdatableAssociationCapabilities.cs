/*
 * Copies the updatable-from-child and updatable-from-parent flags onto each OData remote
 * association source. They come from the matching association in the consumed service schema of
 * the owning entity's source.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    public class ConvertODataUpdatableAssociationCapabilities : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertODataUpdatableAssociationCapabilities"; }
        }

        public override void Convert( Core.IProject project )
        {
            project.GetAllStorageObjects<ODataRemoteAssociationSource>().ForEach( Convert );
        }

        private void Convert( ODataRemoteAssociationSource associationSource )
        {
            ODataRemoteEntitySource localSource = associationSource.Container.Parent.Source as ODataRemoteEntitySource;
            // The association is found by Id equal to RemoteId, and the first match wins. If the
            // owner's source is not an OData remote entity source, or has no consumed service, the
            // null-conditionals yield null and the source is left unchanged.
            var schemaAssociation = localSource?.ConsumedODataService?.Schema.Associations.FirstOrDefault( ( a ) => a.Id == associationSource.RemoteId );
            if ( schemaAssociation != null )
            {
                associationSource.AssociationUpdatableFromChild = schemaAssociation.UpdatableFromChild;
                associationSource.AssociationUpdatableFromParent = schemaAssociation.UpdatableFromParent;
                FixIDs( associationSource );
            }
        }
    }
}
