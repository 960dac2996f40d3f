/*
 * Supplies LibGit2Sharp network hooks: proxy options for a remote URL, a certificate check and
 * proxy credentials. The proxy address comes from the web proxy manager. The credentials come from
 * the modeler settings, with the stored proxy password decrypted on every request.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using LibGit2Sharp;
using LibGit2Sharp.Handlers;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Security;
using ServicePointManager = System.Net.ServicePointManager;

namespace Zenranix.Modeler.VersionControl.Git
{
    [Service]
    class GitNetworkUtils : IGitNetworkUtils
    {
        private readonly IWebProxyManager webProxyManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IDataProtector dataProtector;
        private readonly ILogger logger;

        public GitNetworkUtils(IWebProxyManager webProxyManager, IModelerSettingsManager modelerSettingsManager, ILogManager logManager, IDataProtector dataProtector)
        {
            this.webProxyManager = webProxyManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.dataProtector = dataProtector;
            this.logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Returns null, meaning no proxy, when the manager has none for the URL or when the
        /// proxy's host equals the remote's. A malformed remoteUrl throws from the Uri constructor.
        /// </summary>
        public ProxyOptions CreateProxyOptions(string remoteUrl)
        {
            var uri = new Uri(remoteUrl);
            var proxyUri = webProxyManager.GetProxyForUrl(uri);

            if (proxyUri == null || proxyUri.Host == uri.Host)
            {
                return null;
            }

            return new ProxyOptions
            {
                Url = proxyUri.ToString(),
                CertificateCheck = CertificateCheckHandler,
                CredentialsProvider = ProxyCredentialsHandler
            };
        }

        /// <summary>
        /// A certificate that LibGit2Sharp already reports as valid is accepted as it is. An
        /// invalid X.509 certificate gets a second opinion from the process-wide
        /// ServicePointManager callback, called with an empty chain and
        /// RemoteCertificateNotAvailable. An invalid certificate of any other kind stays rejected.
        /// Only a final X.509 rejection is logged, at info level.
        /// </summary>
        public bool CertificateCheckHandler(Certificate cert, bool valid, string host)
        {
            var result = valid;
            if (cert is CertificateX509 certificateX509 && !result)
            {
                var x509 = new X509Certificate2(certificateX509.Certificate);
                result = ServicePointManager.ServerCertificateValidationCallback(this, x509, new X509Chain(), SslPolicyErrors.RemoteCertificateNotAvailable);

                if (!result)
                {
                    LoggerUtil.Info(logger, $"Git Proxy Certificate Check Failure. Subject={certificateX509.Certificate.Subject}. Issuer={certificateX509.Certificate.Issuer}. ValidFrom={certificateX509.Certificate.GetEffectiveDateString()}. ValidUntil={certificateX509.Certificate.GetExpirationDateString()}.");
                }
            }
            
            return result;
        }

        /// <summary>
        /// The URL, the username from the URL and the allowed credential types are all ignored;
        /// every call returns the configured proxy user and the decrypted password.
        /// </summary>
        private Credentials ProxyCredentialsHandler(string url, string usernameFromUrl, SupportedCredentialTypes types)
        {
            return new UsernamePasswordCredentials
            {
                Username = modelerSettingsManager.Settings.ProxyUserName,
                Password = dataProtector.Decrypt(modelerSettingsManager.Settings.EncryptedProxyPassword)
            };
        }
    }
}
