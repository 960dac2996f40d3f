/*
 * Three connection states the debugger UI reports through DebuggerStateChanged.
 */
namespace Zenranix.Modeler.Microflows.Debugger
{
    public enum DebuggerUIState
    {
        Disconnected,
        Connecting,
        Connected
    }
}
