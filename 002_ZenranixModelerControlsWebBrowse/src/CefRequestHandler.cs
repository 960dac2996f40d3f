/*
 * Sits between the embedded browser and the network. It gives each request a resource handler,
 * asks the certificate validator whether to accept certificate errors, and supplies proxy
 * credentials. Proxy credentials are offered once per username/password pair. A second proxy
 * challenge with the same pair is reported to the owning WebBrowserHandler as an authentication
 * failure.
 */
using System.Security;
using CefSharp;
using CefSharp.Handler;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Controls.WebBrowser.Windows
{
    class CefRequestHandler : RequestHandler
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly WebBrowserHandler handler;
        private readonly ICertificateValidator certificateValidator;
        private readonly IUrlCensor urlCensor;
        /// <summary>
        /// True once the current proxy credentials have been sent. Changing the username or
        /// password clears it.
        /// </summary>
        private bool credentialsTried;
        private string proxyUsername;
        private SecureString proxyPassword;

        public CefRequestHandler(WebBrowserHandler handler, IUrlCensor urlCensor, ICertificateValidator certificateValidator)
        {
            this.handler = handler;
            this.urlCensor = urlCensor;
            this.certificateValidator = certificateValidator;
        }

        internal string ProxyUsername
        {
            private get { return proxyUsername; }

            set
            {
                // Setting the same username again keeps the flag, so credentials that were already
                // rejected are not resent.
                if (value == proxyUsername)
                {
                    return;
                }

                proxyUsername = value;
                credentialsTried = false;
            }
        }

        internal SecureString ProxyPassword
        {
            private get { return proxyPassword; }

            set
            {
                // Passwords are compared by their plain-text content, not by reference, so an
                // equal new SecureString does not reset the attempt.
                if (value.ToUnsecuredString() == proxyPassword.ToUnsecuredString())
                {
                    return;
                }

                proxyPassword = value;
                credentialsTried = false;
            }
        }

        protected override IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            // A new handler is built for each request. It shares this handler's owner and censor,
            // so the UserAgent and redirect hooks apply to every resource.
            return new CefResourceRequestHandler(handler, urlCensor);
        }

        protected override bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            var censoredRequestUrl = urlCensor.CensorParameters(requestUrl);
            logger.Log(LogLevel.Debug, $"OnCertificateError. errorCode = {errorCode} url = {censoredRequestUrl} publicKey = {sslInfo.X509Certificate.GetPublicKeyString()}");
            // Only the validator's verdict decides. On acceptance, CEF is told to continue despite
            // the error.
            if (certificateValidator.ValidateCertificate(sslInfo.X509Certificate))
            {
                callback.Continue(true);
                return true;
            }

            // On rejection, the callback is disposed and false is returned, so the request fails
            // with the certificate error.
            callback.Dispose();
            return false;
        }

        protected override void OnPluginCrashed(IWebBrowser browserControl, IBrowser browser, string pluginPath)
        {
            logger.Log(LogLevel.Debug, $"OnPluginCrashed. pluginPath = {pluginPath}");
        }

        protected override bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
        {
            logger.Log(LogLevel.Debug, $"GetAuthCredentials. isProxy = {isProxy} host = {host} port = {port} scheme = {scheme}");
            // Only proxy challenges are answered. Returning false for server authentication
            // cancels it.
            if (!isProxy)
            {
                return false;
            }

            // A second proxy challenge after credentials were sent means they were rejected. The
            // owner is told, and returning false cancels the request instead of looping.
            if (credentialsTried)
            {
                handler.OnProxyAuthenticationFailed();
                return false;
            }

            callback.Continue(ProxyUsername, ProxyPassword.ToUnsecuredString());
            credentialsTried = true;
            return true;
        }

        protected override void OnRenderProcessTerminated(IWebBrowser browserControl, IBrowser browser, CefTerminationStatus status)
        {
            logger.Log(LogLevel.Debug, $"OnRenderProcessTerminated. status = {status}");
        }
    }
}
