/*
 * Hosts the debugger tool window, with a toolbar above a grid of paused microflows that takes the
 * remaining height. The constructor builds both parts and then wires three events. A grid
 * selection pushes the chosen flow into the shared IDebuggerUI. A breakpoint hit selects that flow
 * and brings the debugger forward. A change in the paused set makes the grid read its data again.
 */
using System.Linq;
using Eto.Forms;
using JetBrains.Annotations;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Debugger
{
    internal class DebuggerControl : ToolWindowControl
    {
        private readonly IDebuggerUI debuggerUI;
        private readonly IApplicationManager applicationManager;
        private readonly IDockControlManager dockControlManager;

        [NotNull] private readonly DebuggerControlGrid debuggerControlGrid;

        public DebuggerControl(
            IDebuggerUI debuggerUI,
            IApplicationManager applicationManager,
            IDockControlManager dockControlManager,
            IOptionProvider optionProvider)
        {
            this.debuggerUI = debuggerUI;
            this.applicationManager = applicationManager;
            this.dockControlManager = dockControlManager;

            // The grid gets a delegate rather than a list, so each reload reads the current
            // debuggerUI.PausedMicroflows.
            debuggerControlGrid = new DebuggerControlGrid(() => debuggerUI.PausedMicroflows);
            var toolbar = new DebuggerControlToolbar(debuggerUI, optionProvider);

            Content = new TableLayout(new TableRow[]
            {
                toolbar,
                new TableRow(
                    TableLayout.HorizontalScaled(debuggerControlGrid)
                ) {ScaleHeight = true },
            });

            debuggerControlGrid.SelectionChanged += SelectedPausedFlowChanged;
            this.debuggerUI.OnBreakpointHit += DebuggerOnBreakpointHit;
            this.debuggerUI.OnPausedMicroflowsChanged += DebuggerOnPausedMicroflowChanged;
        }

        private void DebuggerOnPausedMicroflowChanged()
        {
            debuggerControlGrid.ReloadObjects();
        }

        private void DebuggerOnBreakpointHit(PausedMicroflow pausedMicroflow)
        {
            // Selects the flow that hit the breakpoint, then activates the debugger dock and
            // flashes the main window.
            debuggerControlGrid.SetSelection(pausedMicroflow);
            this.dockControlManager.ActivateDebuggerDock();
            this.applicationManager.FlashMainWindow();
        }

        private void SelectedPausedFlowChanged([NotNull] object sender, [NotNull] [ItemNotNull] System.Collections.Generic.IEnumerable<PausedMicroflow> pausedMicroflows)
        {
            // Only the first selected row counts, and an empty selection sets null. The toolbar
            // reads this value through OnSelectedPausedMicroflowChanged to enable or disable its
            // step and continue buttons.
            debuggerUI.SelectedPausedMicroflow = pausedMicroflows.FirstOrDefault();
        }
    }
}
