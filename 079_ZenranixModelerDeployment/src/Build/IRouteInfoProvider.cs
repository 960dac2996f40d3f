using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.Build
{
    /// <summary>
    /// All registered providers together supply the route information of a project.
    /// </summary>
    [RegisterAll]
    public interface IRouteInfoProvider
    {
        IEnumerable<RouteInfo> GetRoutesInfo(IProject project);
    }
}
