using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment.Build;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal class RestServiceRouteInfoProvider : IRouteInfoProvider
    {
        /// <summary>
        /// Yields one route per distinct handler name, plus one shared documentation route when any
        /// published REST service exists.
        /// </summary>
        public IEnumerable<RouteInfo> GetRoutesInfo(IProject project)
        {
            var restServices = project
                .GetDocuments<PublishedRestService>(ModuleTypeFilter.All)
                .ToList();

            // The list is materialised first so that the count check and the loop do not query the
            // project twice.
            var hasRestServices = restServices.Any();

            // there will be only 1 handler name but the same path can be used in different versions of the same API - so we cannot
            // rely on the specification having the same path
            foreach (var handlerName in restServices.Select(r => r.HandlerName).Distinct())
            {
                // The surrounding slashes make the route match the handler as a path segment. For
                // example, handler "rest" gives "/rest/".
                yield return new RouteInfo("/" + handlerName + "/", allowJumpFilesForm: true);
            }

            // The documentation route is emitted once, no matter how many services there are.
            if (hasRestServices)
            {
                yield return new RouteInfo("/rest-doc/", allowJumpFilesForm: false);
            }
        }
    }
}
