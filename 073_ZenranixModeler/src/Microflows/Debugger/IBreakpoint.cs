/*
 * Converts to a DebuggerBreakpoint and can be enabled or disabled.
 */
namespace Zenranix.Modeler.Microflows.Debugger
{
    internal interface IBreakpoint
    {
        DebuggerBreakpoint ToDebuggerBreakpoint();
        void SetEnabled(bool newEnabled);
    }
}
