/*
 * Kinds of disconnect passed, together with an exception, to the Disconnected events.
 */
namespace Zenranix.Modeler.Microflows.Debugger
{
    public enum DisconnectedType
    {
        Silent,
        Exception,
        SessionTakeover
    }
}
