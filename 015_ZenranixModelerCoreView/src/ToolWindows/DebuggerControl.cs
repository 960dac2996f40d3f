/*
 * Builds the debugger tool window: a toolbar above a grid of paused microflows, both wired to
 * IDebuggerUI. Selecting a grid row sets the debugger's selected paused microflow, which the
 * toolbar watches to enable its stepping buttons. A change to the paused microflows reloads the
 * grid. A breakpoint hit selects its row, activates the dock and flashes the main window. The
 * connect button toggles between connecting and stopping, and its label follows the debugger
 * state. Any project close stops debugging.
 */
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class DebuggerControl : ToolWindowControl
    {
        private readonly IDebuggerUI debuggerUI;
        private readonly IMainWindowManager mainWindowManager;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IDialogs dialogs;
        private readonly DebuggerControlGrid debuggerControlGrid;

        public DebuggerControl(IDebuggerUI debuggerUI,
            IMainWindowManager mainWindowManager,
            IToolWindowManager toolWindowManager,
            IOptionProvider optionProvider,
            IDialogs dialogs,
            IProjectManager projectManager)
        {
            this.debuggerUI = debuggerUI;
            this.mainWindowManager = mainWindowManager;
            this.toolWindowManager = toolWindowManager;
            this.dialogs = dialogs;
            // The grid is given a delegate rather than a list, so each reload reads the current
            // PausedMicroflows.
            this.debuggerControlGrid = new DebuggerControlGrid(() => debuggerUI.PausedMicroflows);
            var toolBar = new DebuggerControlToolbar(this.debuggerUI, optionProvider);

            // Only the grid row scales in height, so the grid takes all space left below the
            // toolbar.
            this.Content = new Eto.Forms.TableLayout(toolBar, new Eto.Forms.TableRow(Eto.Forms.TableLayout.HorizontalScaled(this.debuggerControlGrid)) { ScaleHeight = true });

            this.debuggerControlGrid.SelectionChanged += this.SelectedPausedFlowChanged;
            this.debuggerUI.OnBreakpointHit += this.DebuggerOnBreakpointHit;
            this.debuggerUI.OnPausedMicroflowsChanged += this.DebuggerOnPausedMicroflowChanged;
            // Debugging is stopped on every project close; the second argument is ignored.
            projectManager.ProjectClosed += (p, b) => debuggerUI.StopDebugging();
        }

        /// <summary>
        /// While any paused microflow remains, closing is cancelled after the user is told why.
        /// With none paused, the window closes normally.
        /// </summary>
        public override void OnToolWindowClosing(CancelEventArgs eventArgs)
        {
            if (this.debuggerUI.PausedMicroflows.Any())
            {
                this.dialogs.Info("The debugger dock cannot be closed, because there are still paused microflows.");
                eventArgs.Cancel = true;
            }
        }

        private void DebuggerOnPausedMicroflowChanged()
        {
            this.debuggerControlGrid.ReloadObjects();
        }

        /// <summary>
        /// The new paused microflow is selected in the grid first, then the debugger dock is
        /// activated and the main window is flashed.
        /// </summary>
        private void DebuggerOnBreakpointHit(PausedMicroflow pausedMicroflow)
        {
            debuggerControlGrid.SetSelection(pausedMicroflow);
            toolWindowManager.ActivateDebuggerDock();
            mainWindowManager.FlashMainWindow();
        }

        /// <summary>
        /// Only the first selected flow is used. An empty selection sets null, which leaves the
        /// stepping buttons disabled once the debugger raises its selection-changed event.
        /// </summary>
        private void SelectedPausedFlowChanged(object sender, System.Collections.Generic.IEnumerable<PausedMicroflow> pausedMicroflows)
        {
            this.debuggerUI.SelectedPausedMicroflow = pausedMicroflows.FirstOrDefault();
        }
    }

    /// <summary>
    /// Grid of paused microflows with full-row selection and no toolbar. It shows an icon column,
    /// then text columns for the flow name and the object name.
    /// </summary>
    internal class DebuggerControlGrid : Grid<PausedMicroflow>
    {
        public DebuggerControlGrid(System.Func<System.Collections.Generic.IEnumerable<PausedMicroflow>> getData)
            : base(getData, InitGrid)
        {
        }

        private static void InitGrid(IEtoGridConfig<PausedMicroflow> config)
        {
            config.FullRowSelect = true;
            config.ShowToolbar = false;
            config.AddIconColumn(pausedMicroflow => ImageRegistry.GetEto(pausedMicroflow.Microflow));
            config.AddTextColumn("Paused microflow/nanoflow/rule", 10, pausedMicroflow => pausedMicroflow.GetMicroflowName());
            config.AddTextColumn("Object", 10, pausedMicroflow => pausedMicroflow.GetMicroflowObjectName());
        }
    }

    /// <summary>
    /// Toolbar holding the connect button, an optional run-active button and four stepping buttons.
    /// Each button's state follows IDebuggerUI events.
    /// </summary>
    internal class DebuggerControlToolbar : ToolBar
    {
        private readonly IDebuggerUI debuggerUI;

        private readonly ButtonViewModel connectButton;
        private readonly ButtonViewModel runButton;
        private readonly ButtonViewModel stepIntoButton;
        private readonly ButtonViewModel stepOverButton;
        private readonly ButtonViewModel stepOutButton;
        private readonly ButtonViewModel continueButton;
        /// <summary>
        /// Read once from the command-line options. When it is false, runButton stays null, so
        /// every use of runButton is guarded by this flag.
        /// </summary>
        private readonly bool enableRunActive;

        public DebuggerControlToolbar(IDebuggerUI debuggerUI, IOptionProvider optionProvider)
        {
            this.enableRunActive = optionProvider.Options.IsOptionSpecified<EnableRunActiveFlowOption>();
            this.debuggerUI = debuggerUI;
            this.connectButton = this.AddButton(EtoIcons.Connect, this.ConnectDebugger, "Connect...");
            this.AddSeparatorIfNecessary();
            if (this.enableRunActive)
            {
                this.runButton = this.AddButton(EtoIcons.RunSolid, this.RunActiveDocument, "Run active");
                // Run starts disabled until the debugger reports that it can execute the active
                // document.
                this.UpdateRunButtonEnabledState(false);
                this.AddSeparatorIfNecessary();
            }
            this.stepIntoButton = this.AddButton(EtoIcons.StepInto, this.StepInto, "Step into", "Step into (Alt+F5)");
            this.stepOverButton = this.AddButton(EtoIcons.StepOver, this.StepOver, "Step over", "Step over (Alt+F6)");
            this.stepOutButton = this.AddButton(EtoIcons.StepOut, this.StepOut, "Step out", "Step out (Alt+F7)");
            this.continueButton = this.AddButton(EtoIcons.DebuggerContinue, this.Continue, "Continue", "Continue (Alt+F8)");

            // The stepping buttons start disabled; they are enabled only once a paused microflow
            // is selected.
            this.stepIntoButton.Enabled = false;
            this.stepOverButton.Enabled = false;
            this.stepOutButton.Enabled = false;
            this.continueButton.Enabled = false;

            this.debuggerUI.DebuggerStateChanged += this.UpdateUIState;
            this.debuggerUI.CanExecuteActiveDocumentChanged += this.UpdateRunButtonEnabledState;
            this.debuggerUI.OnSelectedPausedMicroflowChanged += this.SelectedPausedMicroflowChanged;

            // Applies the Disconnected look explicitly, because no state event has arrived yet.
            this.UpdateUIState(DebuggerUIState.Disconnected);
        }

        /// <summary>
        /// Ignores its argument and reads SelectedPausedMicroflow again, enabling or disabling all
        /// four stepping buttons together.
        /// </summary>
        private void SelectedPausedMicroflowChanged(PausedMicroflow obj)
        {
            this.stepIntoButton.Enabled = this.debuggerUI.SelectedPausedMicroflow != null;
            this.stepOverButton.Enabled = this.debuggerUI.SelectedPausedMicroflow != null;
            this.stepOutButton.Enabled = this.debuggerUI.SelectedPausedMicroflow != null;
            this.continueButton.Enabled = this.debuggerUI.SelectedPausedMicroflow != null;
        }

        private void Continue()
        {
            this.debuggerUI.ExecuteCommand(DebuggerCommand.Continue);
        }

        private void StepOut()
        {
            this.debuggerUI.ExecuteCommand(DebuggerCommand.StepOut);
        }

        private void StepInto()
        {
            this.debuggerUI.ExecuteCommand(DebuggerCommand.StepInto);
        }

        private void StepOver()
        {
            this.debuggerUI.ExecuteCommand(DebuggerCommand.StepOver);
        }

        private void RunActiveDocument()
        {
            this.debuggerUI.ExecuteActiveDocument();
        }

        /// <summary>
        /// One button works both ways: it connects when not connected and otherwise stops
        /// debugging, matching the Connect... and Disconnect labels set in UpdateUIState.
        /// </summary>
        private void ConnectDebugger()
        {
            if (!this.debuggerUI.IsConnected)
            {
                this.debuggerUI.Connect();
            }
            else
            {
                this.debuggerUI.StopDebugging();
            }
        }

        /// <summary>
        /// Sets the connect button's enabled flag, label and tooltip for each state. Connecting
        /// disables the button, and Connected puts the runtime URL in the tooltip. Any other state
        /// value throws.
        /// </summary>
        private void UpdateUIState(DebuggerUIState state)
        {
            switch (state)
            {
                case DebuggerUIState.Disconnected:
                    this.connectButton.Enabled = true;
                    this.connectButton.Label = "Connect...";
                    this.connectButton.ToolTip = null;
                    break;
                case DebuggerUIState.Connecting:
                    this.connectButton.Enabled = false;
                    this.connectButton.Label = "Connecting...";
                    this.connectButton.ToolTip = null;
                    break;
                case DebuggerUIState.Connected:
                    this.connectButton.Enabled = true;
                    this.connectButton.Label = "Disconnect";
                    this.connectButton.ToolTip = $"Connected to {this.debuggerUI.RuntimeUrl}";
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(state));
            }
        }

        /// <summary>
        /// Does nothing when run-active is off, because runButton was never created.
        /// </summary>
        private void UpdateRunButtonEnabledState(bool enabled)
        {
            if (this.enableRunActive)
                this.runButton.Enabled = enabled;
        }

        /// <summary>
        /// Parameterless overload used by the CanExecuteActiveDocumentChanged event; it reads the
        /// current value from the debugger.
        /// </summary>
        private void UpdateRunButtonEnabledState()
        {
            this.UpdateRunButtonEnabledState(this.debuggerUI.CanExecuteActiveDocument);
        }
    }
}
