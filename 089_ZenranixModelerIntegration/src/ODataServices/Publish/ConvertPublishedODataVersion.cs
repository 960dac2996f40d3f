/*
 * Marks every old published OData service in source modules as OData 3 and passes each to FixIDs.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    public class ConvertPublishedODataVersion : OneTimeConversionBase
    {
        public override string Name => "ConvertPublishedODataVersion";

        public override void Convert(IProject project)
        {
            foreach (var service in project.GetModules(ModuleTypeFilter.Source)
                         .SelectMany(m => m.GetDocuments<OldPublishedODataService>(true)))
            {
                // Set without looking at the current value, so any earlier version setting is
                // overwritten.
                service.OldODataVersion = Zenranix.Modeler.Integration.PublishedODataVersion.OData3;
                FixIDs(service);
            }
        }
    }
}
