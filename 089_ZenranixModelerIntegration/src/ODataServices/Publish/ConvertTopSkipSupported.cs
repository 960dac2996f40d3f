/*
 * Turns top and skip support on or off for each resource of old OData services in source modules,
 * based on whether its entity is persistable. The resource is then passed to FixIDs.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    public class ConvertTopSkipSupported : OneTimeConversionBase
    {
        public override string Name => "ConvertTopSkipSupported";

        public override void Convert(IProject project)
        {
            EnumerableUtil.ForEach(project.GetModules(ModuleTypeFilter.Source)
                    .SelectMany(m => m.GetDocuments<OldPublishedODataService>(true))
                    .SelectMany(service => service.OldResourcesStorage),
                Convert);
        }

        private void Convert(OldPublishedODataResource resource)
        {
            // Unlike the filter in the filterable/sortable conversion, a missing entity counts as
            // persistable here. A non-persistable entity gives false for both flags.
            var persistable = resource.DataEntity.Entity?.Persistable ?? true;
            resource.OldQueryOptions.OldTopSupported = persistable;
            resource.OldQueryOptions.OldSkipSupported = persistable;

            FixIDs(resource);
        }
    }
}
