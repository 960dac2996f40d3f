/*
 * Imports a module package described by a HandlerInfo into a project and returns the module as an
 * Option.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Core;
using Zenranix.ServiceModel.Proxies.AppStoreService;

namespace Zenranix.Modeler.Packages
{
    public interface IDefaultModulePackageImporter
    {
        Option<IModule> ImportModule(IProject project, HandlerInfo info);
    }
}
