/*
 * Registers the debugger as a dockable tool window. Its properties give the id, the titles, the
 * menu entry and the default placement, which is hidden and docked at the bottom. Init builds the
 * DebuggerControl and its view model from the services received in the constructor.
 */
using JetBrains.Annotations;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Debugger
{
    [Service]
    internal class DebuggerToolWindowProvider : ToolWindowProvider
    {
        private readonly IDebuggerUI debuggerUI;
        private readonly IApplicationManager applicationManager;
        private readonly IDockControlManager dockControlManager;
        private readonly IOptionProvider optionProvider;
        /// <summary>
        /// Used as the Id and also as both the dock title and the tab title.
        /// </summary>
        public const string ID = "Debugger";

        private DebuggerViewModel debuggerViewModel;

        public DebuggerToolWindowProvider(
            [NotNull] IDebuggerUI debuggerUI,
            [NotNull] IApplicationManager applicationManager,
            [NotNull] IDockControlManager dockControlManager,
            [NotNull] IOptionProvider optionProvider)
        {
            this.debuggerUI = debuggerUI;
            this.applicationManager = applicationManager;
            this.dockControlManager = dockControlManager;
            this.optionProvider = optionProvider;
        }

        public override string Id => ID;
        public override string DockTitle => ID;
        public override string TabTitle => ID;
        public override string MenuItemTitle => "&Debugger";
        public override int MenuItemPosition => 5;
        public override bool DefaultIsVisible => false;
        public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Bottom;
        public override int Order => 5;

        /// <summary>
        /// Stays null until Init has run, since only Init assigns debuggerViewModel.
        /// </summary>
        public override IToolWindowContentViewModel ContentViewModel => debuggerViewModel;

        public override void Init()
        {
            // Creates the control from the stored services and wraps it in the view model that
            // ContentViewModel returns.
            var debuggerControl = new DebuggerControl(debuggerUI, applicationManager, dockControlManager, optionProvider);
            debuggerViewModel = new DebuggerViewModel(debuggerControl);
        }
    }
}
