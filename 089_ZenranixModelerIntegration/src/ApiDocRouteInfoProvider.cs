/*
 * Advertises the "/api-doc/" route for a project only when it has at least one published OData or
 * REST service document. Nothing is returned for a project with none. The check runs when the
 * caller enumerates the result, not when the method is called.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment.Build;
using Zenranix.Modeler.Integration.ODataServices.Publish;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[Service]
	class ApiDocRouteInfoProvider : IRouteInfoProvider
	{
		public IEnumerable<RouteInfo> GetRoutesInfo(IProject project)
		{
			bool hasAnyPublishedODataService = project.GetDocuments<IPublishedServiceBase>().Any();
			bool hasAnyPublishedOData4Service = project.GetDocuments<PublishedODataService>().Any();
			bool hasAnyPublishedRestService = project.GetDocuments<PublishedRestService>().Any();
			// Any one of the three document queries finding something is enough, so a project with
			// only a REST service still gets the route.
			bool hasAnyPublishedRestOrServices = hasAnyPublishedODataService || hasAnyPublishedOData4Service || hasAnyPublishedRestService;

			if (hasAnyPublishedRestOrServices)
				yield return new RouteInfo("/api-doc/");
		}
	}
}
