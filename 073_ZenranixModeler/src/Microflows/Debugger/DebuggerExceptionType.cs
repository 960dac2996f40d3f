namespace Zenranix.Modeler.Microflows.Debugger
{
    /// <summary>
    /// Classifies why a debugger call failed, separating a missing connection from client and
    /// server errors.
    /// </summary>
    public enum DebuggerExceptionType
    {
        NotConnected,
        NotFound,
        Unauthorized,
        Client,
        Server,
        /// <summary>
        /// The runtime is not in the state a request needs, e.g. a paused microflow that has just
        /// resumed; the variables view ignores it.
        /// </summary>
        InvalidStateError
    }
}
