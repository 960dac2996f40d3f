/*
 * Prefixes the path of every new published OData service, in modules of any type, with "odata/"
 * and makes it end in a slash. Each service is then passed to FixIDs.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    public class ConvertPath : OneTimeConversionBase
    {
        public override string Name => "ConvertPath";

        public override void Convert(IProject project)
        {
            EnumerableUtil.ForEach(project.GetModules(ModuleTypeFilter.All)
                    .SelectMany(m => m.GetDocuments<PublishedODataService>(true)),
                Convert);
        }

        private void Convert(PublishedODataService service)
        {
            // The prefix is added without a check, e.g. "sales" becomes "odata/sales" before the
            // slash step.
            service.Path = StringUtil.EnsureEndsWith("odata/" + service.Path, "/");

            FixIDs(service);
        }
    }
}
