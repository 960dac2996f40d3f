/*
 * Gives each value of every enumeration with an OData remote source a new remote value whose
 * RemoteName is the value's own Name, replacing any remote value it had.
 */
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    internal class ConvertRemoteEnumerationValue : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertRemoteEnumerationValue"; }
        }

        public override void Convert( Core.IProject project )
        {
            foreach ( Enumeration enumeration in project.GetDocuments<Enumeration>().Where( ( Enumeration e ) => e.RemoteSource is ODataRemoteEnumerationSource ) )
            {
                foreach ( EnumerationValue value in enumeration.Values )
                {
                    value.RemoteValue = new ODataRemoteEnumerationValue( value ) { RemoteName = value.Name };
                }
                
                // FixIDs runs once per enumeration, after all of its values have been replaced,
                // not once per value.
                FixIDs( enumeration );
            }
        }
    }
}
