/*
 * Runs two passes over the project. First, each OData mapped value takes its Updatable flag from
 * the schema attribute with the same remote name. Then each OData remote association source takes
 * both updatable flags from its schema association.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    public class ConvertODataUpdatableCapabilities : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertODataAttributeUpdatableCapabilities"; }
        }

        public override void Convert( Core.IProject project )
        {
            project.GetAllStorageObjects<ODataMappedValue>().ForEach( Convert );
            project.GetAllStorageObjects<ODataRemoteAssociationSource>().ForEach( Convert );
        }

        private void Convert( ODataMappedValue mappedValue )
        {
            // A missing schema entity, or no attribute with that remote name, gives null, and the
            // mapped value keeps its current Updatable value. With duplicate remote names the
            // first attribute wins.
            var schemaAttribute = mappedValue.Container.Container.SchemaEntity?.Attributes.FirstOrDefault( ( attr ) => attr.RemoteName == mappedValue.RemoteName );
            if ( schemaAttribute != null )
            {
                mappedValue.Updatable = schemaAttribute.Updatable;
                FixIDs( mappedValue );
            }
        }

        private void Convert( ODataRemoteAssociationSource associationSource )
        {
            // This uses the same lookup as ConvertODataUpdatableAssociationCapabilities: the
            // association whose Id equals RemoteId, within the owner's consumed service schema.
            ODataRemoteEntitySource localSource = associationSource.Container.Parent.Source as ODataRemoteEntitySource;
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
