/*
 * Stepping and resume commands that IDebuggerClient.IssueCommand takes with a debug id.
 */
namespace Zenranix.Modeler.Microflows.Debugger
{
    public enum DebuggerCommand
    {
        StepInto,
        StepOver,
        StepOut,
        Continue
    }
}
