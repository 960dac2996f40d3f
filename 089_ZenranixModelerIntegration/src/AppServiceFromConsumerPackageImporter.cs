/*
 * Handles app store items of type AppService by doing nothing and reporting success; Handle
 * ignores its project and info and always returns true.
 */
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
  [Service]
  public class AppServiceFromConsumerPackageImporter : IAppStoreTypeHandler
  {
    public AppType HandledType => AppType.AppService;

    public bool Handle(IProject project, HandlerInfo info)
    {
      return true;
    }
  }
}
