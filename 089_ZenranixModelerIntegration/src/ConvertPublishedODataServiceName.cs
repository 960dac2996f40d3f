/*
 * One-time conversion that copies each published OData service's Path into its ServiceName and
 * then passes the service to the inherited FixIDs.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
    public class ConvertPublishedODataServiceName : OneTimeConversionBase
    {
        public override string Name => "ConvertPublishedODataServiceName";

        public override void Convert(IProject project)
        {
            foreach (var odata in project.GetDocuments<PublishedODataService>(false, true))
            {
                odata.ServiceName = odata.Path;
                FixIDs(odata);
            }
        }
    }
}
