/*
 * Handles CEF request callbacks for one HtmlControl and logs navigation and load events with URL
 * parameters censored. It lets an injected validator approve server certificates that CEF
 * rejected, stamps an optional User-Agent header on every resource request, hands redirect targets
 * to an optional IRedirectHandler, and answers proxy authentication challenges. It acts as both
 * the request handler and, because GetResourceRequestHandler returns this instance, the resource
 * request handler. Proxy credentials are offered once per value: credentialsTried is cleared
 * whenever the username or password changes, and a repeated challenge with unchanged credentials
 * raises ProxyAuthenticationFailed instead.
 */
using System;
using System.Linq;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using CefSharp;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.UIFramework.WebView
{
    internal class CefRequestHandler : IRequestHandler, IResourceRequestHandler
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        private readonly ICertificateValidator certificateValidator;
        private readonly IUrlCensor urlCensor;
        /// <summary>
        /// Set once credentials have been handed to CEF. Another proxy challenge while it is set
        /// means those credentials were refused.
        /// </summary>
        private bool credentialsTried;
        private string proxyUsername;
        private SecureString proxyPassword;

        public event Action ProxyAuthenticationFailed;

        public CefRequestHandler(IUrlCensor urlCensor, ICertificateValidator certificateValidator)
        {
            this.urlCensor = urlCensor;
            this.certificateValidator = certificateValidator;
        }

        public string ProxyUsername
        {
            private get { return proxyUsername;  }
            set
            {
                // Assigning the same username again keeps credentialsTried, so a repeated
                // assignment does not grant another attempt with identical credentials.
                if (value == proxyUsername)
                {
                    return;
                }

                proxyUsername = value;
                credentialsTried = false;
            }
        }

        public SecureString ProxyPassword
        {
            private get { return proxyPassword; }
            set
            {
                // Passwords are compared by content, not by reference, so a new SecureString
                // holding the same characters leaves the attempt flag as it is.
                if (SecureStringUtil.ToUnsecuredString(value) == SecureStringUtil.ToUnsecuredString(proxyPassword))
                {
                    return;
                }

                proxyPassword = value;
                credentialsTried = false;
            }
        }

        public string UserAgent { get; set; }
        
        public IRedirectHandler RedirectHandler { get; set; }

        public bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            // Returning false lets every navigation proceed.
            return false;
        }

        public IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            // Returning this instance routes the resource callbacks below (resource load,
            // redirect, completion) to the same object and its proxy and user-agent state.
            return this;
        }

        public bool OnOpenUrlFromTab(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture)
        {
            var processedUrl = this.urlCensor.CensorParameters(targetUrl);
            logger.Log(LogLevel.Debug, $"OnOpenUrlFromTab. url = {processedUrl} userGesture = {userGesture}");
            
            // Returns true, which cancels the navigation in this browser, for new background or
            // foreground tab dispositions. Every other disposition returns false and proceeds.
            return new[] {WindowOpenDisposition.NewBackgroundTab, WindowOpenDisposition.NewForegroundTab}.Contains(targetDisposition);
        }

        public bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode,
            string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            var processedUrl = this.urlCensor.CensorParameters(requestUrl);
            logger.Log(LogLevel.Debug, $"OnCertificateError. errorCode = {errorCode} url = {processedUrl} publicKey = {sslInfo.X509Certificate.GetPublicKeyString()}");

            // The certificate error is overridden only when the validator accepts the certificate:
            // Continue(true) resumes the request, and returning true tells CEF the callback is
            // being used. Returning false lets CEF cancel the request.
            if (certificateValidator.ValidateCertificate(sslInfo.X509Certificate))
            {
                callback.Continue(true);
                return true;
            }

            return false;
        }

        public void OnPluginCrashed(IWebBrowser browserControl, IBrowser browser, string pluginPath)
        {
            logger.Log(LogLevel.Debug, "OnPluginCrashed. pluginPath = " + pluginPath);
        }

        public CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame,
            IRequest request, IRequestCallback callback)
        {
            // Without a configured UserAgent, the request keeps the header CEF already set.
            if (UserAgent != null)
            {
                var headers = request.Headers;
                headers.Set("User-Agent", UserAgent);
                // The changed collection is assigned back through the Headers setter so the
                // request carries the new value.
                request.Headers = headers;
            }

            return CefReturnValue.Continue;
        }

        public bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port,
            string realm, string scheme, IAuthCallback callback)
        {
            logger.Log(LogLevel.Debug, $"GetAuthCredentials. isProxy = {isProxy} host = {host} port = {port} scheme = {scheme}");

            // Only proxy challenges are answered. Server authentication is declined by returning
            // false.
            if (!isProxy)
            {
                return false;
            }

            // A second proxy challenge after credentials were supplied, with no change to them
            // since, counts as a failed login. Listeners are notified and the request is cancelled
            // instead of retrying the same values.
            if (credentialsTried)
            {
                ProxyAuthenticationFailed?.Invoke();
                return false;
            }

            // The password becomes a plain string only here, for the CEF callback. Returning true
            // tells CEF that the callback answers the challenge.
            callback.Continue(ProxyUsername, SecureStringUtil.ToUnsecuredString(ProxyPassword));
            credentialsTried = true;

            return true;
        }

        public bool OnSelectClientCertificate(IWebBrowser browserControl, IBrowser browser, bool isProxy, string host, int port,
            X509Certificate2Collection certificates, ISelectClientCertificateCallback callback)
        {
            // Returning false leaves client certificate selection to CEF's default behaviour.
            return false;
        }

        public void OnRenderProcessTerminated(IWebBrowser browserControl, IBrowser browser, CefTerminationStatus status)
        {
            logger.Log(LogLevel.Debug, $"OnRenderProcessTerminated. status = {status}");
        }

        public bool OnQuotaRequest(IWebBrowser browserControl, IBrowser browser, string originUrl, long newSize,
            IRequestCallback callback)
        {
            // Returning false declines storage quota requests.
            return false;
        }

        public void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request,
            IResponse response, ref string newUrl)
        {
            var processedUrl = urlCensor.CensorParameters(newUrl);
            logger.Log(LogLevel.Debug, "OnResourceRedirect. newUrl = " + processedUrl);
            // The handler receives newUrl by reference, so it may replace the redirect target
            // before CEF follows it. The original URL is logged first.
            RedirectHandler?.Handle(ref newUrl);
        }

        public bool OnProtocolExecution(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
        {
            // Returning false keeps external protocol URLs from being handed to the operating
            // system.
            return false;
        }

        public void OnRenderViewReady(IWebBrowser browserControl, IBrowser browser)
        {
        }

        public bool OnResourceResponse(IWebBrowser browserControl, IBrowser browser, IFrame frame,
            IRequest request, IResponse response)
        {
            // Returning false lets every response continue unmodified.
            return false;
        }

        public IResponseFilter GetResourceResponseFilter(IWebBrowser browserControl, IBrowser browser, IFrame frame,
            IRequest request, IResponse response)
        {
            // Null means no response filter is applied.
            return null;
        }

        public void OnResourceLoadComplete(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request,
            IResponse response, UrlRequestStatus status, long receivedContentLength)
        {
            // Only loads that did not succeed are logged, which keeps successful traffic out of
            // the log.
            if (status != UrlRequestStatus.Success)
            {
                var processedUrl = this.urlCensor.CensorParameters(request.Url);
                logger.Log(LogLevel.Debug, $"OnResourceLoadComplete. status = {status} url = {processedUrl}");
            }
        }

        public ICookieAccessFilter GetCookieAccessFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
        {
            return null;
        }

        public IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame,
            IRequest request)
        {
            // Null keeps CEF's default loading for ordinary requests. Custom schemes are served
            // through their registered factories instead.
            return null;
        }
    }
}
