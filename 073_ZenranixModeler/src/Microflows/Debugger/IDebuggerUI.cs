/*
 * Debugger state and actions for the UI. It exposes the paused microflows, the selected one and
 * the connection state, and raises events when these change. It lets callers connect, issue a
 * DebuggerCommand without passing a debug id, manage breakpoints and run the active document.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Microflows.Debugger
{
    public interface IDebuggerUI
    {
        event Action<PausedMicroflow> OnSelectedPausedMicroflowChanged;
        event Action OnPausedMicroflowsChanged;
        event Action<PausedMicroflow> OnBreakpointHit;
        event Action<DebuggerUIState> DebuggerStateChanged;
        event Action CanExecuteActiveDocumentChanged;

        [CanBeNull]
        PausedMicroflow SelectedPausedMicroflow { get; set; }

        bool CanExecuteActiveDocument { get; }

        bool IsConnected { get; }

        IEnumerable<PausedMicroflow> PausedMicroflows { get; }

        string RuntimeUrl { get; }

        IMicroflowObject GetActivePausedObject(IMicroflowBase microflow);

        IEnumerable<IMicroflowObject> GetInactivePausedObjects(IMicroflowBase microflow);

        /// <summary>
        /// Returns a bool, whereas the AddBreakpoint of IDebuggerController returns void.
        /// </summary>
        bool AddBreakpoint(DebuggerBreakpoint breakpoint);

        void RemoveBreakpoint(string objectID);
        void StopDebugging();

        void Connect();
        void ExecuteCommand(DebuggerCommand debuggerCommand);
        void ExecuteActiveDocument();
    }
}
