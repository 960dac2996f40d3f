/*
 * Logs a message and exposes a settable flag for whether writing to the log is enabled.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService
{
    public interface IMarsNetworkLogger
    {
        void Log(string message);
        bool IsWritingToLogEnabled { get; set; }
    }
}
