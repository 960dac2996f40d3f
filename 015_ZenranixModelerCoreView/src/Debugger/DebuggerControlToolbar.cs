/*
 * Builds the debugger toolbar and keeps its buttons in step with IDebuggerUI. The connect button
 * either connects or stops debugging. The step and continue buttons send DebuggerCommand values
 * and are enabled only while a paused microflow is selected. The run button exists only when the
 * option provider reports EnableRunActiveFlowOption. State arrives through three debuggerUI events
 * subscribed in the constructor. The constructor ends by applying the Disconnected state, so the
 * connect button starts labelled and enabled.
 */
using System;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.CommandLine;
using JetBrains.Annotations;
using Eto.Drawing;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Debugger
{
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
        /// Read once at construction. When it is false, runButton stays null and every run-button
        /// update is skipped.
        /// </summary>
        private readonly bool enableRunActive;

        public DebuggerControlToolbar(
            [NotNull] IDebuggerUI debuggerUI,
            [NotNull] IOptionProvider optionProvider)
        {
            enableRunActive = optionProvider.Options.IsOptionSpecified<EnableRunActiveFlowOption>();
            this.debuggerUI = debuggerUI;

            connectButton = AddButton(EtoIcons.Connect, ConnectDebugger, "Connect...");
            AddSeparatorIfNecessary();

            if (enableRunActive)
            {
                runButton = AddButton(EtoIcons.RunSolid, RunActiveDocument, "Run active");
                // The run button starts disabled until CanExecuteActiveDocumentChanged reports
                // otherwise.
                UpdateRunButtonEnabledState(false);

                AddSeparatorIfNecessary();
            }

            stepIntoButton = AddButton(EtoIcons.StepInto, StepInto, "Step into", "Step into (Alt+F5)");
            stepOverButton = AddButton(EtoIcons.StepOver, StepOver, "Step over", "Step over (Alt+F6)");
            stepOutButton = AddButton(EtoIcons.StepOut, StepOut, "Step out", "Step out (Alt+F7)");
            continueButton = AddButton(EtoIcons.DebuggerContinue, Continue, "Continue", "Continue (Alt+F8)");

            // These buttons start disabled because no paused microflow is selected yet, and
            // SelectedPausedMicroflowChanged turns them on.
            stepIntoButton.Enabled = false;
            stepOverButton.Enabled = false;
            stepOutButton.Enabled = false;
            continueButton.Enabled = false;

            this.debuggerUI.DebuggerStateChanged += UpdateUIState;
            // This subscribes the parameterless overload, which reads CanExecuteActiveDocument
            // when the event fires.
            this.debuggerUI.CanExecuteActiveDocumentChanged += UpdateRunButtonEnabledState;
            this.debuggerUI.OnSelectedPausedMicroflowChanged += SelectedPausedMicroflowChanged;

            UpdateUIState(DebuggerUIState.Disconnected);
        }

        /// <summary>
        /// The event argument is ignored, and the current debuggerUI.SelectedPausedMicroflow
        /// decides instead. All four buttons turn on together when it is non-null and turn off
        /// together when it is null.
        /// </summary>
        private void SelectedPausedMicroflowChanged(PausedMicroflow obj)
        {
            stepIntoButton.Enabled = debuggerUI.SelectedPausedMicroflow != null;
            stepOverButton.Enabled = debuggerUI.SelectedPausedMicroflow != null;
            stepOutButton.Enabled = debuggerUI.SelectedPausedMicroflow != null;
            continueButton.Enabled = debuggerUI.SelectedPausedMicroflow != null;
        }

        private void Continue()
        {
            debuggerUI.ExecuteCommand(DebuggerCommand.Continue);
        }

        private void StepOut()
        {
            debuggerUI.ExecuteCommand(DebuggerCommand.StepOut);
        }

        private void StepInto()
        {
            debuggerUI.ExecuteCommand(DebuggerCommand.StepInto);
        }

        private void StepOver()
        {
            debuggerUI.ExecuteCommand(DebuggerCommand.StepOver);
        }

        private void RunActiveDocument()
        {
            debuggerUI.ExecuteActiveDocument();
        }

        /// <summary>
        /// One button works in both directions: it connects when disconnected and stops debugging
        /// when connected. UpdateUIState changes its label to match.
        /// </summary>
        private void ConnectDebugger()
        {
            if (!debuggerUI.IsConnected)
            {
                debuggerUI.Connect();
            }
            else
            {
                debuggerUI.StopDebugging();
            }
        }

        /// <summary>
        /// Only the connect button reacts to connection state. While Connecting it is disabled so a
        /// second connect cannot start. When Connected, its tooltip shows the runtime URL. Any
        /// other state value throws ArgumentOutOfRangeException.
        /// </summary>
        private void UpdateUIState(DebuggerUIState state)
        {
            switch (state)
            {
                case DebuggerUIState.Disconnected:
                    connectButton.Enabled = true;
                    connectButton.Label = "Connect...";
                    connectButton.ToolTip = null;
                    break;
                case DebuggerUIState.Connecting:
                    connectButton.Enabled = false;
                    connectButton.Label = "Connecting...";
                    connectButton.ToolTip = null;
                    break;
                case DebuggerUIState.Connected:
                    connectButton.Enabled = true;
                    connectButton.Label = "Disconnect";
                    connectButton.ToolTip = "Connected to " + debuggerUI.RuntimeUrl;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state));
            }
        }

        private void UpdateRunButtonEnabledState(bool enabled)
        {
            // This guard is needed because runButton is created only when enableRunActive is true.
            if (enableRunActive)
            {
                runButton.Enabled = enabled;
            }
        }

        private void UpdateRunButtonEnabledState()
        {
            UpdateRunButtonEnabledState(debuggerUI.CanExecuteActiveDocument);
        }
    }
}
