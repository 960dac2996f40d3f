/*
 * Collects the resources of every old published OData service in source modules and hands each to
 * FixIDs, changing nothing else on them.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    //This conversion ensures all storage objects (dataEntity, association, attributes etc.) get the propper GUID's.
    public class ConvertPublishedODataResourceIDs : OneTimeConversionBase
    {
        public override string Name => "ConvertPublishedODataResourceIDs";

        public override void Convert(IProject project)
        {
            EnumerableUtil.ForEach(project.GetModules(ModuleTypeFilter.Source)
                    .SelectMany(m => m.GetDocuments<OldPublishedODataService>(true))
                    .SelectMany(service => service.OldResourcesStorage),
                FixIDs);
        }
    }
}
