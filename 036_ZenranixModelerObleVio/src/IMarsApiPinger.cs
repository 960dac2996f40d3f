/*
 * Disposable contract for starting pinging asynchronously and stopping it again.
 */
using System;
using System.Threading.Tasks;

namespace Zenranix.Modeler.ObleVio
{
    public interface IMarsApiPinger : IDisposable
    {
        Task StartPinging();

        void StopPinging();
    }
}
