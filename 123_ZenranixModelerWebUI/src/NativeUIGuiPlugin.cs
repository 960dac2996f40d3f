/*
 * Connects native packaging to the modeler GUI. Init wires the events: stopping the local runtime
 * stops the packager, and a packager success or crash shows a notification anchored to the menu
 * strip's View split button. ShowNotification searches the strip that InitUI stores, so InitUI
 * must run before any packager event fires.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.NotificationWindows;
using Zenranix.Modeler.WebUI.Deployment.Native;
using static Zenranix.Modeler.Theming.Icons;

namespace Zenranix.Modeler.WebUI {
    [Service]
    internal class NativeUIGuiPlugin : GuiPluginBase {
        private readonly IRNPackager rnPackager;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly ILocalRunner localRunner;
        private readonly INotificationWindowManager notificationWindowManager;
        private ToolStrip menuStrip;

        public NativeUIGuiPlugin(
            IRNPackager rnPackager,
            IGuiThreadExecutor guiThreadExecutor,
            ILocalRunner localRunner,
            INotificationWindowManager notificationWindowManager
        ) {
            this.rnPackager = rnPackager;
            this.guiThreadExecutor = guiThreadExecutor;
            this.localRunner = localRunner;
            this.notificationWindowManager = notificationWindowManager;
        }

        public override void Init() {
            // Each runtime stop also asks the packager to stop.
            localRunner.RuntimeStopped += () => rnPackager.Stop();
            rnPackager.PackagingCompleted += () => 
                ShowNotification("Native compilation succeeded!", Check);
            rnPackager.PackagerCrashed += errorDescription =>
                ShowNotification($"Packager failed with error:\n{errorDescription}", Critical);
        }

        public override void InitUI(MenuStrip _menuStrip) {
            base.InitUI(_menuStrip);
            menuStrip = _menuStrip;
        }

        /// <summary>
        /// Runs through the GUI executor so the WinForms items are read and the window is shown on
        /// the GUI thread, whatever thread raised the packager event.
        /// </summary>
        private void ShowNotification(string message, Image image) =>
            guiThreadExecutor.Execute(() => {
                // First throws if the strip has no split button whose text is View.
                var toolbarButton = menuStrip.Items
                    .OfType<ToolStripSplitButton>()
                    .First(m => m.Text == "View");
                notificationWindowManager.ShowNotification(toolbarButton, message, image, "", null, 8);
            });
    }
}
