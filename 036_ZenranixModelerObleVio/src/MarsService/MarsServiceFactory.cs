/*
 * Registered service that builds MarsService clients for a given base URL. It supplies the
 * modeler's user-agent string and the log manager, so callers pass only the address.
 */
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ObleVio.MarsService
{
    [Service]
    internal class MarsServiceFactory : IMarsServiceFactory
    {
        private readonly ILogManager logManager;
        private readonly IModelerVersionProvider modelerVersionProvider;

        public MarsServiceFactory(ILogManager logManager, IModelerVersionProvider modelerVersionProvider)
        {
            this.logManager = logManager;
            this.modelerVersionProvider = modelerVersionProvider;
        }

        /// <summary>
        /// Each call creates a new MarsService with its own HttpClient and policy.
        /// </summary>
        public IMarsService Create(string baseUrl)
        {
            return new MarsService(baseUrl, this.modelerVersionProvider.GetModelerUserAgent(), this.logManager);
        }
    }
}
