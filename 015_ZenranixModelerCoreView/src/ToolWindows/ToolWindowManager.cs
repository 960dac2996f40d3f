using System;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.ToolWindows.Console;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.RALMETIXGui;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    /// <summary>
    /// The tool windows of the main window's dock, reached through the dock's view model: a tool
    /// window is shown by making it visible and active, and the console, properties and breakpoints
    /// windows are driven through their content view models.
    /// </summary>
    [Service]
    internal class ToolWindowManager : IToolWindowManager
    {
        private readonly IDockControlViewModel dockControlViewModel;

        public ToolWindowManager(IDockControlViewModel dockControlViewModel)
        {
            this.dockControlViewModel = dockControlViewModel;
        }

        public TToolWindowContentViewModel GetToolWindowViewModel<TToolWindowContentViewModel>() =>
            this.dockControlViewModel.GetToolWindowContent<TToolWindowContentViewModel>();

        public void ActivateToolWindow(string id)
        {
            var toolWindow = this.dockControlViewModel.GetToolWindow(id);
            toolWindow.IsVisible = true;
            toolWindow.IsActive = true;
        }

        public void HideAllToolWindows() => this.dockControlViewModel.HideAllToolWindows();

        public void ActivateConsoleDock() => this.ActivateToolWindow(ConsoleProvider.ID);

        public void InitConsoleDock(IRuntimeControlContext runtimeControlContext, IRuntimeController localRunnerRuntimeController) =>
            this.GetToolWindowViewModel<ConsoleViewModel>().InitConsoleDock(runtimeControlContext, localRunnerRuntimeController);

        public void ActivatePropertiesDock() => this.ActivateToolWindow(PropertiesProvider.ID);

        public void SendKeyToPropertiesControl(char keyChar) => this.GetToolWindowViewModel<PropertiesViewModel>().SendKey(keyChar);

        public void RefreshPropertiesControl() => this.GetToolWindowViewModel<PropertiesViewModel>().Refresh();

        public void ActivateDebuggerDock() => this.ActivateToolWindow(DebuggerToolWindowProvider.ID);

        public IMicroflowObject GetMicroflowObjectFromBreakpointID(Guid containerID) =>
            this.GetToolWindowViewModel<BreakpointsViewModel>().GetMicroflowObjectFromBreakpointID(containerID);

        /// <summary>
        /// Brings the Properties tab to the front of its dock group without changing its visibility.
        /// </summary>
        public void SelectPropertiesDock() => this.dockControlViewModel.GetToolWindow(PropertiesProvider.ID).IsSelected = true;
    }
}
