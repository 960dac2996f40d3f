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
        Server
    }
}
