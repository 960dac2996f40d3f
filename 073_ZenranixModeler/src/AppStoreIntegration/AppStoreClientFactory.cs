/*
 * Builds App Store API clients on demand for the signed-in user, in two variants that read
 * different configured base addresses. Each create call first checks sign-in. It then reads the
 * current settings, decrypts the stored proxy password and fetches the access token at that
 * moment. A later change to proxy settings or a newer token therefore only reaches clients created
 * afterwards. The injected HTTP and proxy services go into both clients.
 */
using Zenranix.Common;
using Zenranix.Modeler.AppStoreConnector.PackagesApi;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Network.Rest;
using Zenranix.Modeler.Utility.Security;
using Zenranix.Modeler.Utility.Versioning;

namespace Zenranix.Modeler.AppStoreIntegration
{
    [Service]
    internal class AppStoreClientFactory : IAppStoreClientFactory
    {
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly ISignInManager signInManager;
        private readonly IConfigurationProvider configurationProvider;
        private readonly IHttpClientFactory httpClientFactory;
        private readonly IWebProxyManager webProxyManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IFileSystem fileSystem;
        private readonly IDataProtector dataProtector;

        public AppStoreClientFactory(
            IModelerVersionProvider modelerVersionProvider,
            ISignInManager signInManager,
            IConfigurationProvider configurationProvider,
            IHttpClientFactory httpClientFactory,
            IWebProxyManager webProxyManager,
            IModelerSettingsManager modelerSettingsManager,
            IFileSystem fileSystem,
            IDataProtector dataProtector)
        {
            this.modelerVersionProvider = modelerVersionProvider;
            this.signInManager = signInManager;
            this.configurationProvider = configurationProvider;
            this.httpClientFactory = httpClientFactory;
            this.webProxyManager = webProxyManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.fileSystem = fileSystem;
            this.dataProtector = dataProtector;
        }

        public IAppStoreV2Client CreateV2()
        {
            // Both factory methods refuse to build a client without a signed-in user and throw
            // instead of returning null, so callers must check sign-in state first.
            if (!signInManager.IsUserSignedIn)
                throw new System.InvalidOperationException(
                    "The user is not signed in.");

            var appStoreBaseApiAddress = configurationProvider.GetSetting("AppStorePackages");
            var settings = modelerSettingsManager.Settings;
            // The password stays encrypted in settings and is only decrypted into a secure string
            // here, right before it is handed to the client.
            var proxySettings = new ProxySettings(settings.ProxyUserName, dataProtector.DecryptToSecureString(settings.EncryptedProxyPassword));

            // ValueOrDefault passes a missing token on as the default value instead of failing
            // here; only this client variant also receives the file system service.
            return new AppStoreV2Client(
                appStoreBaseApiAddress,
                modelerVersionProvider.GetModelerUserAgent(),
                signInManager.RetrieveAccessToken().ValueOrDefault(),
                proxySettings,
                httpClientFactory,
                webProxyManager,
                fileSystem);
        }

        public IAppStoreV3Client CreateV3()
        {
            if (!signInManager.IsUserSignedIn)
                throw new System.InvalidOperationException(
                    "The user is not signed in.");

            var appStoreBaseApiAddress = configurationProvider.GetSetting("AppTemplate");
            // A fixed API version string is sent next to the running build; unlike the build value
            // below, it does not follow the installed version.
            const string studioProApiVersion = "10.21.0";
            var modelerBuild = ModelerVersion.GetNumericVersion().ToString(3);
            var settings = modelerSettingsManager.Settings;
            var proxySettings = new ProxySettings(settings.ProxyUserName, dataProtector.DecryptToSecureString(settings.EncryptedProxyPassword));

            return new AppStoreV3Client(
                appStoreBaseApiAddress,
                modelerVersionProvider.GetModelerUserAgent(),
                studioProApiVersion,
                modelerBuild,
                signInManager.RetrieveAccessToken().ValueOrDefault(),
                proxySettings,
                httpClientFactory,
                webProxyManager);
        }
    }
}
