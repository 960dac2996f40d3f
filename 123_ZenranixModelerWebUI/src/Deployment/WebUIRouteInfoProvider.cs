/*
 * Reports a single route, "/p/", flagged true only when at least one Page document in the project
 * has a non-empty URL.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Deployment.Build;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Deployment
{
    [Service]
    internal class WebUIRouteInfoProvider : IRouteInfoProvider
    {
        #region IRouteInfoProvider Members

        public IEnumerable<RouteInfo> GetRoutesInfo(Core.IProject project)
        {
            yield return new RouteInfo("/p/",
                project.GetDocuments<Page>()
                    .Any(p => !string.IsNullOrEmpty(p.Url)));
        }

        #endregion
    }
}
