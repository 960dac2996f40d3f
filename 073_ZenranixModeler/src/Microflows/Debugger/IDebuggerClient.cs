/*
 * Client for one debug session. StartSession takes the starting breakpoints and returns an
 * IStartSessionResult that lists microflows already paused. After that, commands and variable
 * lookups take a debug id and breakpoint removal takes an object id string. Three events report
 * pauses, session ends and disconnects.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Debugger
{
    internal interface IDebuggerClient
    {
        event Action<DebugEvent> DebugEventReceived;
        event Action<TerminateDebugSessionEvent> TerminateDebugSessionEventReceived;
        event Action<DisconnectedType, Exception> Disconnected;


        IStartSessionResult StartSession(IEnumerable<DebuggerBreakpoint> breakpoints);
        void StopSession();

        void IssueCommand(DebuggerCommand command, Guid debugId);
        void AddBreakpoint(DebuggerBreakpoint breakpoint);
        void RemoveBreakpoint(string objectID);

        GetObjectResult GetObject(Guid debugId, string variableName);
        GetListResult GetList(Guid debugId, string variableName);
        GetObjectResult GetObjectFromList(Guid debugId, string variableName, int index);

        void StartReceivingEvents();
        void StopReceivingEvents();
        void ExecuteMicroflow(string microflowName);

    }

    //for dependency injection
    internal interface IDebuggerClientFactory
    {
        /// <summary>
        /// Builds a client from a runtime URL and a SecureString password.
        /// </summary>
        IDebuggerClient CreateDebuggerClient(string url, System.Security.SecureString password);
    }
}
