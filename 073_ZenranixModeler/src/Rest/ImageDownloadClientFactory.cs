/*
 * Builds image download clients from injected services and the current modeler settings. Proxy
 * settings are read at each Create call, not when the factory is constructed. The stored proxy
 * password is decrypted to a SecureString and paired with the configured proxy user name. Each
 * client therefore keeps the proxy settings that held when it was made, and a later change to the
 * settings takes effect only for clients built by a later Create call. The user agent comes from
 * the version provider, and the HTTP, proxy, GUI-thread and parser services are shared with every
 * client.
 */
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Network.Rest;
using Zenranix.Modeler.Utility.Rest;
using Zenranix.Modeler.Utility.Versioning;
using IModelerVersionProvider = Zenranix.Modeler.Utility.IModelerVersionProvider;
using System.Security;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Security;

namespace Zenranix.Modeler.Rest
{
    [Service]
    internal class ImageDownloadClientFactory : IImageDownloadClientFactory
    {
        #region Fields

        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IHttpClientFactory httpClientFactory;
        private readonly IWebProxyManager webProxyManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IImageParser imageParser;
        private readonly IDataProtector dataProtector;

        #endregion Fields

        #region Constructors

        public ImageDownloadClientFactory(IModelerVersionProvider modelerVersionProvider, IHttpClientFactory httpClientFactory, IWebProxyManager webProxyManager, IModelerSettingsManager modelerSettingsManager, IGuiThreadExecutor guiThreadExecutor, IImageParser imageParser, IDataProtector dataProtector)
        {
            this.modelerVersionProvider = modelerVersionProvider;
            this.httpClientFactory = httpClientFactory;
            this.webProxyManager = webProxyManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.guiThreadExecutor = guiThreadExecutor;
            this.imageParser = imageParser;
            this.dataProtector = dataProtector;
        }

        #endregion Constructors

        public IImageDownloadClient Create()
        {
            ModelerSettings modelerSettings = this.modelerSettingsManager.Settings;
            // The value passed on is whatever DecryptToSecureString returns for the stored
            // encrypted password.
            SecureString encryptedProxyPassword = this.dataProtector.DecryptToSecureString(modelerSettings.EncryptedProxyPassword);
            ProxySettings proxySettings = new ProxySettings(modelerSettings.ProxyUserName, encryptedProxyPassword);
            // The base class receives the user agent together with the proxy settings built just
            // above.
            return new ImageDownloadClient(this.modelerVersionProvider.GetModelerUserAgent(), proxySettings, this.httpClientFactory, this.webProxyManager, this.guiThreadExecutor, this.imageParser);
        }
    }
}
