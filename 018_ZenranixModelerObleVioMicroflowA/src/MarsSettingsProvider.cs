/*
 * Supplies the service endpoint by reading the ObleVioServiceBaseUrl setting from the
 * configuration provider each time EndPoint is read.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    [Service]
    internal class MarsSettingsProvider : IMarsSettingsProvider
    {
        private readonly IConfigurationProvider configurationProvider;

        public MarsSettingsProvider(IConfigurationProvider configurationProvider) => this.configurationProvider = configurationProvider;

        public string EndPoint => configurationProvider.GetSetting("ObleVioServiceBaseUrl");
    }
}
