/*
 * Declares a single operation that downloads an app service from the app store into a given
 * folder, with a HandlerInfo passed along.
 */
using System;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Action = System.Action;

namespace Zenranix.Modeler.Integration
{
    public interface IAppStoreAppServiceDownloader
    {
        void DownloadFromModelerAppStore(IFolder folder, HandlerInfo info);
    }
}
