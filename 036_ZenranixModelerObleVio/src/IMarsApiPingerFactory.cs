/*
 * Contract that creates a pinger bound to the given assist service state.
 */
namespace Zenranix.Modeler.ObleVio
{
    public interface IMarsApiPingerFactory
    {
        IMarsApiPinger Create(IAssistServiceState assistServiceState);
    }
}
