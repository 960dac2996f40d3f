/*
 * Reports the URL routes a project needs for OData. If the project holds at least one published
 * OData service document, counted across all module types and both app-store settings, it yields
 * /odata/ and /odata-doc/; otherwise it yields nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment.Build;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    /// <summary>
    /// Provides route info for OData
    /// </summary>
    [Service]
    internal class ODataServiceRouteInfoProvider : IRouteInfoProvider
    {
        public IEnumerable<RouteInfo> GetRoutesInfo(IProject project)
        {
            bool containsODataServices = project.GetDocuments<PublishedODataService>(ModuleTypeFilter.All,
                AppStoreModuleFilter.Both).Any();

            if (containsODataServices)
            {
                // The two routes differ only in the second constructor flag, which is true here
                // and false for the documentation route.
                yield return new RouteInfo("/odata/", true, false);
                yield return new RouteInfo("/odata-doc/", false, false);
            }
        }
    }
}
