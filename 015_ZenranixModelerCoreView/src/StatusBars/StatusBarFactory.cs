/*
 * Builds status bars. Each Create call wraps the three injected managers in a new
 * StatusBarViewModel and a new StatusBar, so every bar shares the managers but gets its own view
 * model.
 */
using Eto.Forms;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.StatusBars
{
    [Service]
    class StatusBarFactory : IStatusBarFactory
    {
        private readonly IMainWindowManager mainWindowManager;
        private readonly IProjectManager projectManager;
        private readonly IModelerSettingsManager modelerSettingsManager;

        public StatusBarFactory(IMainWindowManager mainWindowManager, IProjectManager projectManager, IModelerSettingsManager modelerSettingsManager)
        {
            this.mainWindowManager = mainWindowManager;
            this.projectManager = projectManager;
            this.modelerSettingsManager = modelerSettingsManager;
        }

        public StatusBar Create()
        {
            return new StatusBar(new StatusBarViewModel(mainWindowManager, projectManager, modelerSettingsManager));
        }
    }
}
