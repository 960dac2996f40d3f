/*
 * Shows busy state in the main window's status bar and sends every update through the GUI thread
 * executor. OnStartWorking sets the status text to the message plus an ellipsis and marks the
 * window busy; OnEndWorking clears both.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Utils
{
    [Service]
    internal class StatusBarController : IStatusBarController
    {
        private const string ELLIPSIS = "…";

        private readonly IMainWindowManager mainWindowManager;
        private readonly IGuiThreadExecutor guiThreadExecutor;

        public StatusBarController(IMainWindowManager mainWindowManager, IGuiThreadExecutor guiThreadExecutor)
        {
            this.mainWindowManager = mainWindowManager;
            this.guiThreadExecutor = guiThreadExecutor;
        }

        public void OnStartWorking(string message)
        {
            guiThreadExecutor.Execute(() => UpdateStatusBar(isWorking: true, message: message));
        }

        public void OnEndWorking()
        {
            guiThreadExecutor.Execute(() => UpdateStatusBar(isWorking: false, message: ""));
        }

        private void UpdateStatusBar(bool isWorking, string message)
        {
            // For the message "Fixing" the text becomes "Fixing…"; when not working, the message
            // is ignored and the text is emptied.
            this.mainWindowManager.StatusText = isWorking ? message + ELLIPSIS : "";
            this.mainWindowManager.IsBusy = isWorking;
        }
    }
}
