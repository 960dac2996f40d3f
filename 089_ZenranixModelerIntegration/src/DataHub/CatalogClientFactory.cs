/*
 * Builds an authenticated Catalog API client on demand. CreateAsync first requires a signed-in
 * user, then resolves the endpoint, builds proxy settings from the stored modeler settings and
 * fetches an access token. It passes these to a new CatalogClient along with the modeler user
 * agent and the injected proxy-aware HTTP client factory. Each call builds a new client with a
 * newly retrieved token, and the factory keeps no state beyond its injected services.
 */
using Zenranix.Modeler.DataHubConnector;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility.Rest;
using System;

namespace Zenranix.Modeler.Integration.DataHub
{
    [Service]
    internal class CatalogClientFactory : ICatalogClientFactory
    {
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IOptionProvider optionProvider;
        private readonly ISignInManager signInManager;
        private readonly IProxyAwareHttpClientFactory proxyAwareHttpClientFactory;
        private readonly IConfigurationProvider configurationProvider;

        public CatalogClientFactory(
            IModelerVersionProvider modelerVersionProvider,
            IModelerSettingsManager modelerSettingsManager,
            IOptionProvider optionProvider,
            ISignInManager signInManager,
            IProxyAwareHttpClientFactory proxyAwareHttpClientFactory,
            IConfigurationProvider configurationProvider)
        {
            this.modelerVersionProvider = modelerVersionProvider;
            this.modelerSettingsManager = modelerSettingsManager;
            this.optionProvider = optionProvider;
            this.signInManager = signInManager;
            this.proxyAwareHttpClientFactory = proxyAwareHttpClientFactory;
            this.configurationProvider = configurationProvider;
        }

        public async Task<ICatalogClient> CreateAsync()
        {
            // This check runs before any token request, so a signed-out caller gets an
            // InvalidOperationException instead of reaching RetrieveAccessTokenAsync.
            if (!this.signInManager.IsUserSignedIn)
            {
                throw new InvalidOperationException("The user is not signed in.");
            }
 
            // Option to override the Catalog API endpoint with the CLI
            string endpoint = this.optionProvider.Options.GetOptionValue<CustomCatalogLocation>();

            // A command-line value takes priority. Only when that value is null or empty is the
            // DataHubCatalog configuration setting used.
            if (string.IsNullOrEmpty(endpoint))
            {
                endpoint = this.configurationProvider.GetSetting("DataHubCatalog");
            }

            ModelerSettings settings = this.modelerSettingsManager.Settings;
            // The stored proxy password stays encrypted in the settings and is turned into a
            // SecureString only here, when the client is built.
            var proxySettings = new ProxySettings(settings.ProxyUserName, CredentialProtection.DecryptToSecureString(settings.EncryptedProxyPassword));

            var accessToken = (await this.signInManager.RetrieveAccessTokenAsync().ConfigureAwait(false)).Value;

            return new CatalogClient(
                endpoint,
                this.modelerVersionProvider.GetModelerUserAgent(),
                proxySettings,
                this.proxyAwareHttpClientFactory,
                accessToken);
        }
    }
}
