/*
 * Debugger API at the connection level. StartDebugging takes a URL, a SecureString password and a
 * ConnectionMode, and returns an IStartSessionResult. It exposes the same command, breakpoint and
 * variable operations as IDebuggerClient. Its events signal connection changes, paused-list
 * changes, breakpoint hits and disconnects.
 */
using Zenranix.Common;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Debugger
{
    public interface IDebuggerController
    {
        event Action IsConnectedChanged;
        event Action PausedMicroflowsChanged;
        event Action<PausedMicroflow> BreakpointHit;
        event Action<DisconnectedType, Exception> Disconnected;

        bool IsConnected { get; }

        string RuntimeUrl { get; }

        /// <summary>
        /// Holds PausedMicroflow objects, the type that IPausedMicroflowFactory builds from an
        /// IDebugEvent.
        /// </summary>
        IList<PausedMicroflow> PausedMicroflows { get; }

        ConnectionMode ConnectionMode { get; }

        void IssueCommand(DebuggerCommand command, Guid debugId);
        void AddBreakpoint(DebuggerBreakpoint breakpoint);
        void ExecuteMicroflow(string microflowName);
        void RemoveBreakpoint(string objectID);
        IStartSessionResult StartDebugging(string url, System.Security.SecureString password, ConnectionMode mode);
        void StopDebugging();
        GetObjectResult GetObject(Guid debugId, string variableName);
        GetListResult GetList(Guid debugId, string variableName);
        GetObjectResult GetObjectFromList(Guid debugId, string variableName, int index);
    }
}
