/*
 * Copies the navigability of each OData remote association source from its schema association, and
 * leaves sources without a schema association untouched.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using System;

namespace Zenranix.Modeler.Integration
{
    public class ConvertNavigability2 : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertNavigability2"; }
        }

        public override void Convert( Core.IProject project )
        {
            project.GetAllStorageObjects<ODataRemoteAssociationSource>().ForEach( Convert );
        }

        private void Convert( ODataRemoteAssociationSource associationSource )
        {
            var schemaAssociation = associationSource.SchemaAssociation;
            if ( schemaAssociation != null )
            {
                // The explicit cast converts between the two Navigability enums by underlying
                // numeric value, so members are matched by value, not by name.
                associationSource.AssociationNavigability = (Zenranix.Modeler.DomainModels.Navigability)schemaAssociation.Navigability;
                FixIDs( associationSource );
            }
        }
    }
}
