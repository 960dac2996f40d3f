/*
 * Sets ODataVersion on every consumed OData service document across modules of all types. Each
 * service's own metadata reader re-reads its stored metadata, metadata references and metadata
 * hash, and the version is taken from the result; FixIDs follows each assignment.
 */
using System.Linq;
using IModule = Zenranix.Modeler.Core.IModule;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    public class ConvertODataVersion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertODataVersion"; }
        }

        public override void Convert( Core.IProject project )
        {
            foreach ( var consumedOData in project.GetModules( ModuleTypeFilter.All ).SelectMany( ( IModule m ) => m.GetDocuments<ConsumedODataService>() ) )
            {
                ODataMetadata odataMetadata = consumedOData.ODataMetadataReader.Read( consumedOData.Metadata, consumedOData.MetadataReferences, consumedOData.MetadataHash );
                consumedOData.ODataVersion = odataMetadata.ODataVersion;
                FixIDs( consumedOData );
            }
        }
    }
}
