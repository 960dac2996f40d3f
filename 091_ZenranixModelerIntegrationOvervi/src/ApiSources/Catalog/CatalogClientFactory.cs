/*
 * Builds catalog clients from injected services. Each CreateAsync call resolves the endpoint,
 * reads the user agent, awaits a fresh access token from the sign-in manager and reads the proxy
 * settings. It then passes all of these, together with the HTTP client factory and web proxy
 * manager, to a new CatalogClient. Nothing is cached, so every client reflects the options,
 * settings and token current at the moment it was created.
 */
using JetBrains.Annotations;
using Zenranix.Modeler.DataHubConnector;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Network.Rest;
using Zenranix.Modeler.Utility.Security;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Rest;

namespace Zenranix.Modeler.IntegrationOverview.ApiSources.Catalog
{
    [Service]
    [UsedImplicitly]
    internal class CatalogClientFactory : ICatalogClientFactory
    {
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IOptionProvider optionProvider;
        private readonly ISignInManager signInManager;
        private readonly IHttpClientFactory httpClientFactory;
        private readonly IWebProxyManager webProxyManager;
        private readonly IConfigurationProvider configurationProvider;
        private readonly IDataProtector dataProtector;

        public CatalogClientFactory(
            IModelerVersionProvider modelerVersionProvider,
            IModelerSettingsManager modelerSettingsManager,
            IOptionProvider optionProvider,
            ISignInManager signInManager,
            IHttpClientFactory httpClientFactory,
            IWebProxyManager webProxyManager,
            IConfigurationProvider configurationProvider,
            IDataProtector dataProtector)
        {
            this.modelerVersionProvider = modelerVersionProvider;
            this.modelerSettingsManager = modelerSettingsManager;
            this.optionProvider = optionProvider;
            this.signInManager = signInManager;
            this.httpClientFactory = httpClientFactory;
            this.webProxyManager = webProxyManager;
            this.configurationProvider = configurationProvider;
            this.dataProtector = dataProtector;
        }

        /// <summary>
        /// The endpoint and user agent are read before the token is awaited. The proxy settings are
        /// read only when the constructor arguments are evaluated, after the await.
        /// </summary>
        public async Task<ICatalogClient> CreateAsync()
        {
            var endpoint = Endpoint;
            var userAgent = modelerVersionProvider.GetModelerUserAgent();
            var accessToken = await GetAccessToken();

            return new global::Zenranix.Modeler.DataHubConnector.CatalogClient(
                endpoint,
                userAgent,
                accessToken,
                ProxySettings,
                httpClientFactory,
                webProxyManager);
        }

        /// <summary>
        /// A non-empty value for the custom-catalog-location command-line option overrides the
        /// configured endpoint. Both null and an empty string fall through to the "DataHubCatalog"
        /// configuration setting.
        /// </summary>
        private string Endpoint
        {
            get
            {
                var customCatalogLocation = optionProvider.Options.GetOptionValue<CustomCatalogLocation>();
                if (!string.IsNullOrEmpty(customCatalogLocation))
                {
                    return customCatalogLocation;
                }

                return configurationProvider.GetSetting("DataHubCatalog");
            }
        }

        /// <summary>
        /// Returns the SecureString taken from the token wrapper supplied by the sign-in manager.
        /// ConfigureAwait(false) lets this continuation run off the caller's context.
        /// </summary>
        private async Task<System.Security.SecureString> GetAccessToken()
        {
            var accessToken = await signInManager.RetrieveAccessTokenAsync().ConfigureAwait(false);
            return accessToken.Value;
        }

        /// <summary>
        /// The settings are re-read on every access. The stored proxy password is encrypted, so it
        /// is decrypted straight into a SecureString and paired with the plain user name.
        /// </summary>
        private ProxySettings ProxySettings
        {
            get
            {
                var settings = modelerSettingsManager.Settings;
                var decryptToSecureString = dataProtector.DecryptToSecureString(settings.EncryptedProxyPassword);
                return new ProxySettings(
                    settings.ProxyUserName,
                    decryptToSecureString);
            }
        }
    }
}
