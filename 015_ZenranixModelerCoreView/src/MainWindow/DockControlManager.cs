using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.RALMETIXGui;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    /// <summary>
    /// The dock of the main window as the docked tool windows' contract gives it: the tool windows
    /// through the tool window manager, tabs and the active control through the dock's view model,
    /// the stored layout and distraction-free mode through the main window manager, and the
    /// debugger's connection through the debugger controller.
    /// </summary>
    [Service]
    internal class DockControlManager : IDockControlManager
    {
        private readonly IDockControlViewModel dockControlViewModel;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IMainWindowManager mainWindowManager;
        private readonly IDebuggerController debuggerController;

        public DockControlManager(IDockControlViewModel dockControlViewModel, IToolWindowManager toolWindowManager,
                                  IMainWindowManager mainWindowManager, IDebuggerController debuggerController)
        {
            this.dockControlViewModel = dockControlViewModel;
            this.toolWindowManager = toolWindowManager;
            this.mainWindowManager = mainWindowManager;
            this.debuggerController = debuggerController;
        }

        public bool DistractionFreeMode
        {
            get => this.mainWindowManager.DistractionFreeMode;
            set => this.mainWindowManager.DistractionFreeMode = value;
        }

        public event Action DebuggerConnectionChanged
        {
            add => this.debuggerController.IsConnectedChanged += value;
            remove => this.debuggerController.IsConnectedChanged -= value;
        }

        public bool ResetLayout() => this.mainWindowManager.ResetToolWindowsLayout();

        public void ActivateConsoleDock() => this.toolWindowManager.ActivateConsoleDock();

        public void InitConsoleDock(IRuntimeControlContext runtimeControlContext, IRuntimeController localRunnerRuntimeController) =>
            this.toolWindowManager.InitConsoleDock(runtimeControlContext, localRunnerRuntimeController);

        /// <summary>
        /// The session is the tool windows' layout, which the main window manager keeps in the settings.
        /// </summary>
        public void StoreSession() => this.mainWindowManager.SaveToolWindowsLayout();

        public void RestoreSession(IProject project) => this.mainWindowManager.LoadToolWindowsLayout();

        public void SendKeyToPropertiesControl(char keyChar) => this.toolWindowManager.SendKeyToPropertiesControl(keyChar);

        public void RefreshPropertiesControl() => this.toolWindowManager.RefreshPropertiesControl();

        public TContentViewModel GetToolWindowContent<TContentViewModel>() =>
            this.dockControlViewModel.GetToolWindowContent<TContentViewModel>();

        public void AddTabbedEditor(IDocument document) => this.dockControlViewModel.AddTabbedEditor(document);

        public void ActivatePropertiesDock() => this.toolWindowManager.ActivatePropertiesDock();

        public void RegisterActiveControlChangedHandler(Action<ISelectedObjectProvider> activeControlChangedHandler) =>
            this.dockControlViewModel.ActiveControlChanged += activeControlChangedHandler;

        public void ActivateDebuggerDock() => this.toolWindowManager.ActivateDebuggerDock();
    }
}
