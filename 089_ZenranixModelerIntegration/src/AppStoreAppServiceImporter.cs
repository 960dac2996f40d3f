/*
 * Handles app store items of type AppProxy by asking the user to choose a user module and then
 * downloading the app service into the chosen folder.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
  [Service]
  public class AppStoreAppServiceImporter : IAppStoreTypeHandler
  {
    private readonly IAppStoreAppServiceDownloader appStoreAppServiceDownloader;

    public AppStoreAppServiceImporter(IAppStoreAppServiceDownloader appStoreAppServiceDownloader)
    {
      this.appStoreAppServiceDownloader = appStoreAppServiceDownloader;
    }

    public AppType HandledType => AppType.AppProxy;

    public bool Handle(IProject project, HandlerInfo info)
    {
      // Builds the selectable tree from the project's user-category module nodes.
      List<Controls.Tree.Node> list = Projects.Trees.GetModuleNodes(project, false, folder => false,
        ModuleCategory.User).ToList();

      SelectorResult<FolderBase> selectorResult = CommonSelectors.Select<FolderBase>("Select Module", list, null, false);

      // Downloads only when a module was selected; the return value tells the caller whether a
      // selection was made.
      if (selectorResult.HasValue)
        this.appStoreAppServiceDownloader.DownloadFromModelerAppStore(selectorResult.Value, info);

      return selectorResult.HasValue;
    }
  }
}
