/*
 * Fills in the remote type of each key part on keys whose grand-container's source is an OData
 * remote entity source. It finds the schema attribute whose RemoteName equals the part's Name and
 * copies that attribute's OriginalType. FixIDs is called on each part afterwards.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Projects.Conversions;
using ISchemaEntity = Zenranix.Modeler.Integration.DataContract.Schema.IEntity;
using ISchemaAttribute = Zenranix.Modeler.Integration.DataContract.Schema.IAttribute;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    public class ConvertKeyPartRemoteType : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertKeyPartRemoteType"; }
        }

        public override void Convert( Core.IProject project )
        {
            foreach ( var key in project.GetAllStorageObjects<ODataKey>() )
            {
                var odataSource = key.Container.Container.Source as ODataRemoteEntitySource;
                if ( odataSource != null )
                {
                    ISchemaEntity schemaEntity = odataSource.SchemaEntity;

                    foreach ( var part in key.Parts )
                    {
                        // Only the first matching attribute is used. A null schema entity or no
                        // match leaves schemaAttribute null, so RemoteType is overwritten with
                        // null rather than kept.
                        var schemaAttribute = (schemaEntity != null) ? schemaEntity.Attributes.FirstOrDefault( attr => attr.RemoteName == part.Name ) : null;
                        part.RemoteType = schemaAttribute == null ? null : schemaAttribute.OriginalType;
                        FixIDs( part );
                    }
                }
            }
        }
    }
}
