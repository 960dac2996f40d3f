/*
 * Builds a PausedMicroflow from the data of one IDebugEvent.
 */
namespace Zenranix.Modeler.Microflows.Debugger
{
    internal interface IPausedMicroflowFactory
    {
        PausedMicroflow CreatePausedMicroflow(IDebugEvent debugEvent);
    }
}
