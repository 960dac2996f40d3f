/*
 * Keeps at most one debugger client and a copy of the runtime's paused microflows. StartDebugging
 * creates the client, opens a session with the enabled breakpoints and records microflows that are
 * already paused; only then does it start event polling. After that, client events add or remove
 * entries in the paused-microflow dictionary and raise change events. The controller counts as
 * connected exactly while the client field is non-null. StopDebugging and a disconnect both end in
 * Reset, which clears the client and the paused list. Commands are skipped silently when not
 * connected, while value queries throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Debugger
{
    [Service]
    internal class DebuggerController : IDebuggerController
    {
        private readonly IDebuggerClientFactory debuggerClientFactory;
        private readonly IBreakpointManager breakpointManager;
        private readonly IPausedMicroflowFactory pausedMicroflowFactory;

        /// <summary>
        /// Null whenever not connected; IsConnected reads it directly.
        /// </summary>
        private IDebuggerClient _client;

        public ConnectionMode ConnectionMode { get; private set; }

        public event Action IsConnectedChanged;
        public event Action PausedMicroflowsChanged;
        public event Action<PausedMicroflow> BreakpointHit;
        public event Action<DisconnectedType, Exception> Disconnected;


        // Keys are microflow debug IDs (from the event, and passed in a lot of requests to the debugger)
        private readonly Dictionary<Guid, PausedMicroflow> pausedMicroflows = new Dictionary<Guid, PausedMicroflow>();
        /// <summary>
        /// Written only by StartDebugging.
        /// </summary>
        private string runtimeUrl = "";

        public DebuggerController(
            [NotNull] IDebuggerClientFactory debuggerClientFactory,
            [NotNull] IBreakpointManager breakpointManager,
            [NotNull] IPausedMicroflowFactory pausedMicroflowFactory)
        {
            if (debuggerClientFactory == null)
                throw new ArgumentNullException("debuggerClientFactory");
            if (breakpointManager == null)
                throw new ArgumentNullException("breakpointManager");
            if (pausedMicroflowFactory == null)
                throw new ArgumentNullException("pausedMicroflowFactory");

            this.debuggerClientFactory = debuggerClientFactory;
            this.breakpointManager = breakpointManager;
            this.pausedMicroflowFactory = pausedMicroflowFactory;
        }

        public bool IsConnected
        {
            get { return _client != null; }
        }

        public string RuntimeUrl
        {
            get { return this.runtimeUrl; }
        }

        public IList<PausedMicroflow> PausedMicroflows
        {
            // Returns a copy, so callers can keep or enumerate it while events change the
            // dictionary.
            get { return this.pausedMicroflows.Values.ToList(); }
        }

        public void IssueCommand(DebuggerCommand command, Guid debugId)
        {
            // The entry is removed and listeners are told before the command is sent, so the
            // microflow leaves the paused list at once; a later debug event for the same id adds
            // it again. The local removal happens even when no client is connected.
            this.pausedMicroflows.Remove(debugId);
            var pausedEventsChanged = this.PausedMicroflowsChanged;
            if (pausedEventsChanged != null)
                pausedEventsChanged();
            this.ClientDo(c => c.IssueCommand(command, debugId));
        }

        private void ClientDo(System.Action<IDebuggerClient> action)
        {
            // Reads _client once into a local, so a Reset between the check and the call cannot
            // null it. When not connected, the action is silently skipped.
            IDebuggerClient client = _client;
            if (client != null)
            {
                action(client);
            }
        }

        public void AddBreakpoint(DebuggerBreakpoint breakpoint)
        {
            this.ClientDo(c => c.AddBreakpoint(breakpoint));
        }

        public void ExecuteMicroflow(string microflowName)
        {
            ClientDo(c => c.ExecuteMicroflow(microflowName));
        }

        public void RemoveBreakpoint(String objectID)
        {
            this.ClientDo(c => c.RemoveBreakpoint(objectID));
        }

        public IStartSessionResult StartDebugging(string url, SecureString password, ConnectionMode mode)
        {
            // When performing remote debugging, breakpoints are client-specific - disable any active breakpoints
            // since those are only meant for Studio Pro-run local debugging
            if (mode == ConnectionMode.Remote)
            {
                // This runs before the enabled breakpoints are read below, so the set sent to the
                // session already reflects the disabling.
                breakpointManager.DisableAllBreakpoints();
            }

            this.runtimeUrl = url;
            this.ConnectionMode = mode;
            IDebuggerClient debuggerClient = this.CreateClient(url, password);
            // Breakpoints whose ToDebuggerBreakpoint returns null are dropped. The query is lazy
            // and only runs when StartSession serializes its request.
            IEnumerable<DebuggerBreakpoint> enabledBreakpoints = breakpointManager.GetEnabledBreakpoints().SelectNotNull(bp => bp.ToDebuggerBreakpoint());
            IStartSessionResult startSessionResult;

            try
            {
                startSessionResult = debuggerClient.StartSession(enabledBreakpoints);
            }
            catch
            {
                // CreateClient has already stored the client in _client, so a failed start must
                // clear it to keep IsConnected false. The exception then propagates, and
                // IsConnectedChanged is not raised.
                this._client = null;
                throw;
            }

            // Microflows that were already paused when the session opened go through the same
            // handler as live events, so each one also raises PausedMicroflowsChanged and
            // BreakpointHit.
            foreach (IDebugEvent pausedMicroflow in startSessionResult.PausedMicroflows)
            {
                this.ClientOnDebugEventReceived(pausedMicroflow);
            }

            // Polling starts only after the existing pauses are recorded, and before listeners
            // hear that the connection is up.
            debuggerClient.StartReceivingEvents();

            var handler = IsConnectedChanged;
            if (handler != null)
                handler();
            return startSessionResult;
        }

        private IDebuggerClient CreateClient(string url, SecureString password)
        {
            // The new client becomes current at once, before any session exists, and the
            // controller's handlers are subscribed to it.
            _client = this.debuggerClientFactory.CreateDebuggerClient(url, password);
            _client.DebugEventReceived += ClientOnDebugEventReceived;
            _client.TerminateDebugSessionEventReceived += ClientOnTerminateDebugSessionEventReceived;
            _client.Disconnected += ClientOnDisconnected;
            return _client;
        }

        public void StopDebugging()
        {
            // Polling is stopped before stop_session is sent. Reset runs afterwards whether or not
            // a client existed.
            this.ClientDo(client =>
                {
                    client.StopReceivingEvents();
                    client.StopSession();
                });

            Reset();
        }

        public GetObjectResult GetObject(Guid debugId, string variableName)
        {
            return GetConnectedClient().GetObject(debugId, variableName);
        }

        public GetListResult GetList(Guid debugId, string variableName)
        {
            return GetConnectedClient().GetList(debugId, variableName);
        }

        public GetObjectResult GetObjectFromList(Guid debugId, string variableName, int index)
        {
            return GetConnectedClient().GetObjectFromList(debugId, variableName, index);
        }

        /// <summary>
        /// Unlike ClientDo, value queries need an answer, so a missing client raises a NotConnected
        /// DebuggerException.
        /// </summary>
        private IDebuggerClient GetConnectedClient()
        {
            var client = this._client;
            if (client == null)
                throw new DebuggerException(DebuggerExceptionType.NotConnected, "Not connected");

            return client;
        }

        /// <summary>
        /// The connection is cleared and announced first; then the paused list is cleared and
        /// announced.
        /// </summary>
        private void Reset()
        {
            _client = null;
            var handler = IsConnectedChanged;
            if (handler != null)
                handler();
            pausedMicroflows.Clear();
            var pausedEventsChanged = PausedMicroflowsChanged;
            if (pausedEventsChanged != null)
                pausedEventsChanged();
        }

        private void ClientOnDebugEventReceived(IDebugEvent debugEvent)
        {
            var pausedMicroflow = this.pausedMicroflowFactory.CreatePausedMicroflow(debugEvent);
            // This is an indexer assignment, so an event for a debug id that is already paused
            // replaces the old entry instead of throwing.
            this.pausedMicroflows[debugEvent.DebugId] = pausedMicroflow;

            var handler = this.PausedMicroflowsChanged;
            if (handler != null)
                handler();

            var breakpointHit = this.BreakpointHit;
            if (breakpointHit != null)
                breakpointHit(pausedMicroflow);
        }

        private void ClientOnTerminateDebugSessionEventReceived(TerminateDebugSessionEvent terminateDebugSessionEvent)
        {
            // Remove ignores ids that are not in the dictionary. The change event is raised even
            // when nothing was removed.
            terminateDebugSessionEvent.DebugIds.ForEach(guid => this.pausedMicroflows.Remove(guid));

            var handler = this.PausedMicroflowsChanged;
            if (handler != null)
                handler();
        }

        private void ClientOnDisconnected(DisconnectedType type, Exception exception)
        {
            // When the debugger disconnects, an exception occurs while trying to receive events.
            // This never fires an event, so subscribe to the exception here as it should trigger
            // whenever the debugger gets terminated.
            var disconnected = this.Disconnected;
            // Listeners run before Reset, so inside their handlers IsConnected is still true and
            // the paused list is unchanged.
            if (disconnected != null)
                disconnected(type, exception);

            Reset();
        }
    }
}
