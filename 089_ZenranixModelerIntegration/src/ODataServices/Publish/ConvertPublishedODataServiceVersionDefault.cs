/*
 * Gives old published OData services in source modules a version of "1.0.0" where none is set.
 * Services that already have a version are left alone and are not passed to FixIDs.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    public class ConvertPublishedODataServiceVersionDefault : OneTimeConversionBase
    {
        public override string Name => "ConvertPublishedODataServiceVersionDefault";

        public override void Convert(IProject project)
        {
            foreach (var service in project.GetModules(ModuleTypeFilter.Source)
                         .SelectMany(m => m.GetDocuments<OldPublishedODataService>(true)))
            {
                // Both null and empty count as unset.
                if (string.IsNullOrEmpty(service.OldVersion))
                {
                    service.OldVersion = "1.0.0";
                    FixIDs(service);
                }
            }
        }
    }
}
