using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CloudConnector
{
    /// <summary>
    /// Reads the cloud build service's address from the IDE's configuration (setting
    /// "CloudService"), so it can point at any server, this machine included.
    /// </summary>
    [Service]
    internal class CloudServiceEndPointProvider : ICloudServiceEndPointProvider
    {
        private readonly IConfigurationProvider configurationProvider;

        public CloudServiceEndPointProvider(IConfigurationProvider configurationProvider)
        {
            this.configurationProvider = configurationProvider;
        }

        public string EndPointAddress => this.configurationProvider.GetSetting("CloudService");
    }
}
