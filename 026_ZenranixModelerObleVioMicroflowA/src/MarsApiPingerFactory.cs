/*
 * Builds pingers that all share the injected service proxy, each bound to the assist state passed
 * to Create, so one proxy serves every pinger while each reports to its own state.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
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
