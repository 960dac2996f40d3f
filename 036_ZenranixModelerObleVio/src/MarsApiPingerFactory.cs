/*
 * Creates a health-check pinger for each assist service state, and every pinger it creates shares
 * the one injected service proxy.
 */
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio
{
    [Service]
    public class MarsApiPingerFactory : IMarsApiPingerFactory
    {
        private readonly IMarsServiceProxy marsServiceProxy;

        public MarsApiPingerFactory(IMarsServiceProxy marsServiceProxy)
        {
            this.marsServiceProxy = marsServiceProxy;
        }

        public IMarsApiPinger Create(IAssistServiceState assistServiceState)
        {
            return new MarsApiPinger(marsServiceProxy, assistServiceState);
        }
    }
}
