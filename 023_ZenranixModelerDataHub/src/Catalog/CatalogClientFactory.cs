/*
 * Builds a catalog client for the signed-in user. It refuses when nobody is signed in, then takes
 * the endpoint from the custom-catalog-location option or, failing that, from the DataHubCatalog
 * configuration setting. It pairs the stored proxy user name and password, fetches an access
 * token, and passes these, the user agent, the HTTP client factory and the proxy manager to a new
 * CatalogClient. The injected services are only read, and each CreateAsync call returns a fresh
 * client.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.DataHubConnector;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.IntegrationOverview.ApiSources.Catalog;
using Zenranix.Modeler.Utility.Rest;
using IHttpClientFactory = Zenranix.Modeler.Utility.Network.IHttpClientFactory;
using System.Security;
using System.Runtime.ExceptionServices;

namespace Zenranix.Modeler.DataHub.Catalog
{
    [Service]
    internal class CatalogClientFactory : ICatalogClientFactory
    {
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IOptionProvider optionProvider;
        private readonly ISignInManager signInManager;
        private readonly IHttpClientFactory httpClientFactory;
        private readonly IWebProxyManager webProxyManager;
        private readonly IConfigurationProvider configurationProvider;

        public CatalogClientFactory(
            IModelerVersionProvider modelerVersionProvider,
            IModelerSettingsManager modelerSettingsManager,
            IOptionProvider optionProvider,
            ISignInManager signInManager,
            IHttpClientFactory httpClientFactory,
            IWebProxyManager webProxyManager,
            IConfigurationProvider configurationProvider)
        {
            this.modelerVersionProvider = modelerVersionProvider;
            this.modelerSettingsManager = modelerSettingsManager;
            this.optionProvider = optionProvider;
            this.signInManager = signInManager;
            this.httpClientFactory = httpClientFactory;
            this.webProxyManager = webProxyManager;
            this.configurationProvider = configurationProvider;
        }

        public async Task<ICatalogClient> CreateAsync()
        {
            // Fails fast with InvalidOperationException before any option, setting or token is
            // read.
            if (!signInManager.IsUserSignedIn)
            {
                throw new InvalidOperationException("The user is not signed in.");
            }

            string endpoint = optionProvider.Options.GetOptionValue<CustomCatalogLocation>();
            // The option wins when it has a value; a null or empty value falls back to the
            // configured setting.
            if (string.IsNullOrEmpty(endpoint))
            {
                endpoint = configurationProvider.GetSetting("DataHubCatalog");
            }

            var settings = modelerSettingsManager.Settings;
            // The stored proxy password is turned into a SecureString through
            // CredentialProtection.DecryptToSecureString and paired with the user name as stored.
            var proxySettings = new ProxySettings(
                settings.ProxyUserName, CredentialProtection.DecryptToSecureString(settings.EncryptedProxyPassword));

            // Only the token's Value is passed on. Because of ConfigureAwait(false), the rest of
            // the method may resume without the caller's synchronization context.
            var token = (await signInManager.RetrieveAccessTokenAsync().ConfigureAwait(false)).Value;

            return new CatalogClient(endpoint,
                modelerVersionProvider.GetModelerUserAgent(),
                token,
                proxySettings,
                httpClientFactory,
                webProxyManager);
        }
    }
}
