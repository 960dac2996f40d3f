using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService
{
    /// <summary>
    /// Factory to retrieve an instance of IMarsService
    /// </summary>
    public interface IMarsServiceFactory
    {
        /// <summary>
        /// Builds a service client for the given base URL.
        /// </summary>
        IMarsService Create(string baseUrl);
    }
}
