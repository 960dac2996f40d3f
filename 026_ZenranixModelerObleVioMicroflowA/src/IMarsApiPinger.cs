/*
 * Contract for a disposable Mars API pinger that can be started and stopped; its factory takes an
 * assist service state.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public interface IMarsApiPinger : IDisposable
    {
        Task StartPinging();
        void StopPinging();
    }

    public interface IMarsApiPingerFactory
    {
        IMarsApiPinger Create(IAssistServiceState assistServiceState);
    }
}
