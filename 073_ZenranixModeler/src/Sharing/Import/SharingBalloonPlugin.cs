/*
 * A GUI plugin registered as a service that receives a share-URL manager, the main-window manager,
 * the project manager and the notification-window manager through its constructor and keeps them
 * in read-only fields.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Sharing.Export;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.NotificationWindows;

namespace Zenranix.Modeler.Sharing.Import
{
    [Service]
    internal class SharingBalloonPlugin : GuiPluginBase
    {
        private readonly IModelShareUrlManager modelShareUrlManager;
        private readonly IMainWindowManager mainWindowManager;
        private readonly IProjectManager projectManager;
        private readonly INotificationWindowManager notificationWindowManager;

        public SharingBalloonPlugin(IModelShareUrlManager modelShareUrlManager, IMainWindowManager mainWindowManager, IProjectManager projectManager, INotificationWindowManager notificationWindowManager)
        {
            this.modelShareUrlManager = modelShareUrlManager;
            this.mainWindowManager = mainWindowManager;
            this.projectManager = projectManager;
            this.notificationWindowManager = notificationWindowManager;
        }

        public override void Init()
        {
        }
    }
}
