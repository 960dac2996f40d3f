/*
 * Supplies the service endpoint by reading the ObleVioServiceBaseUrl setting from configuration on
 * every access, with no caching.
 */
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.View
{
	[Service]
	internal class MarsSettingsProvider : IMarsSettingsProvider
	{
		private readonly IConfigurationProvider configurationProvider;

		public MarsSettingsProvider(IConfigurationProvider configurationProvider) =>
			this.configurationProvider = configurationProvider;

		public string EndPoint => this.configurationProvider.GetSetting("ObleVioServiceBaseUrl");
	}
}
