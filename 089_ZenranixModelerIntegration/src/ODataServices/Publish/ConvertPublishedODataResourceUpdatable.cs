/*
 * Sets the update mode of resources in old OData services in source modules to a change source,
 * unless updates were marked as not supported. Each changed resource is then passed to FixIDs.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    public class ConvertPublishedODataResourceUpdatable : OneTimeConversionBase
    {
        public override string Name => "ConvertPublishedODataResourceUpdatable";

        public override void Convert(IProject project)
        {
            EnumerableUtil.ForEach(project.GetModules(ModuleTypeFilter.Source)
                    .SelectMany(m => m.GetDocuments<OldPublishedODataService>(true))
                    .SelectMany(service => service.OldResourcesStorage.Where(r => r.OldUpdateMode is not OldChangeNotSupported)),
                Convert);
        }

        private void Convert(OldPublishedODataResource resource)
        {
            resource.OldUpdateMode = new OldChangeSource(resource); // Defaults to enabled updates

            FixIDs(resource);
        }
    }
}
