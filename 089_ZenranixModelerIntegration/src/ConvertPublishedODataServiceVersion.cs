/*
 * One-time conversion that sets Version to an empty string on every published OData service and
 * then passes each service to the inherited FixIDs.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
    internal class ConvertPublishedODataServiceVersion : OneTimeConversionBase
    {
        public override string Name => "ConvertPublishedODataServiceVersion";

        public override void Convert(IProject project)
        {
            foreach (var odata in project.GetDocuments<PublishedODataService>(false, true))
            {
                odata.Version = string.Empty;
                FixIDs(odata);
            }
        }
    }
}
