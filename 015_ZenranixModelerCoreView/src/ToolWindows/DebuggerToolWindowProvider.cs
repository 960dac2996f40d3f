/*
 * Registers the Debugger tool window as a service in the debug windows menu, hidden by default and
 * docked at the bottom. It only stores its injected services until Init runs. Init creates an
 * empty view model and a DebuggerControl that receives all of those services. View and ViewModel
 * are null before Init.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using PausedMicroflow = Zenranix.Modeler.Microflows.Debugger.PausedMicroflow;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    internal class DebuggerToolWindowProvider : ToolWindowProvider
    {
        public const string ID = "Debugger";
        private readonly IDebuggerUI debuggerUI;
        private readonly IMainWindowManager mainWindowManager;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IOptionProvider optionProvider;
        private readonly IDialogs dialogs;
        private readonly IProjectManager projectManager;
        private DebuggerViewModel viewModel;
        private DebuggerControl view;

        public DebuggerToolWindowProvider(IDebuggerUI debuggerUI,
            IMainWindowManager mainWindowManager,
            IToolWindowManager toolWindowManager,
            IOptionProvider optionProvider,
            IDialogs dialogs,
            IProjectManager projectManager
            )
        {
            this.debuggerUI = debuggerUI;
            this.mainWindowManager = mainWindowManager;
            this.toolWindowManager = toolWindowManager;
            this.optionProvider = optionProvider;
            this.dialogs = dialogs;
            this.projectManager = projectManager;
        }

        public override string Id => ID;
        public override string Title => ID;
        public override string MenuItemTitle => "Debu&gger";
        public override DynamicallyAddedMenuKind DynamicallyAddedMenu => DynamicallyAddedMenuKind.DebugWindows;
        /// <summary>
        /// Breakpoints uses position 1 in the same DebugWindows menu.
        /// </summary>
        public override int MenuItemPosition => 2;
        public override bool DefaultIsVisible => false;
        public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Bottom;
        /// <summary>
        /// Breakpoints uses 10 and Connector uses 3.
        /// </summary>
        public override int Order => 11;
        public override IDockableWindowContent View => view;
        public override IToolWindowContentViewModel ViewModel => viewModel;

        /// <summary>
        /// The view model holds no state; all behavior lives in DebuggerControl. That control
        /// subscribes to debugger and project events as it is built, so creating it here is what
        /// wires up the debugger window.
        /// </summary>
        public override void Init()
        {
            this.viewModel = new DebuggerViewModel();
            this.view = new DebuggerControl(this.debuggerUI, this.mainWindowManager, this.toolWindowManager,
                this.optionProvider, this.dialogs, this.projectManager);
        }
    }
}
