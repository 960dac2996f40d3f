/*
 * Creates ISvnClient adapters. Local clients get no extra setup. Remote clients get credential
 * prompting, SSL certificate decisions and proxy settings for the repository's host. A client
 * built from a working-copy path first finds the repository root with a short-lived plain client,
 * then goes through the same remote setup for that root. All remote clients share the factory's
 * authentication manager, proxy manager, settings and logger.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using SharpSvn.Security;

namespace Zenranix.Modeler.VersionControl
{
	[Service]
	internal class SvnClientFactory : ISvnClientFactory
	{
		public SvnClientFactory(ISvnAuthenticationManager svnAuthenticationManager,
			IWebProxyManager webProxyManager, IModelerSettingsManager modelerSettingsManager, ILogManager logManager)
		{
			this.svnAuthenticationManager = svnAuthenticationManager;
			this.webProxyManager = webProxyManager;
			this.modelerSettingsManager = modelerSettingsManager;
			this.logger = logManager.GetCurrentClassLogger();
		}

		public ISvnClient CreateLocalClient()
		{
			return new SvnClientAdapter(SvnLocalClientFactory.CreateClient());
		}

		public ISvnClient CreateClientFromUri(Uri repositoryUri)
		{
			if (repositoryUri == null)
			{
				throw new ArgumentNullException(nameof(repositoryUri));
			}

			var svnClient = SvnLocalClientFactory.CreateClient();
			this.ConfigureRemoteClient(svnClient, repositoryUri);

			return new SvnClientAdapter(svnClient);
		}

		public ISvnClient CreateClientFromPath(string workingCopyFilePath)
		{
			Uri repositoryRootUrl;
			// This temporary client is used only to find the working-copy root and its repository
			// URL. It is disposed before the configured client is built.
			using (var svnClient = new SvnClient())
			{
				var workingCopyRootPath = svnClient.GetWorkingCopyRoot(workingCopyFilePath);
				repositoryRootUrl = svnClient.GetRepositoryRoot(workingCopyRootPath);
			}

			return this.CreateClientFromUri(repositoryRootUrl);
		}

		private void ConfigureRemoteClient(SvnClient svnClient, Uri repositoryUri)
		{
			// These two variables are captured separately for each configured client. The first
			// prompt goes to the authentication manager with firstTime true. Each later prompt
			// gets firstTime false and the credentials the manager returned the previous time.
			var firstTime = true;
			VersionControlCredentials previousSvnCredentials = null;
			svnClient.Authentication.UserNamePasswordHandlers += (_, e) =>
			{
				previousSvnCredentials =
					this.svnAuthenticationManager.PerformAuthentication(e, firstTime, repositoryUri,
						previousSvnCredentials);
				firstTime = false;
			};
			svnClient.Authentication.SslServerTrustHandlers += this.OnSslCertificateError;
			this.ConfigureServers(repositoryUri, new SvnProxyConfigurer(svnClient));
		}

		private void OnSslCertificateError(object sender, SvnSslServerTrustEventArgs e)
		{
			// The certificate text from SharpSvn is turned into bytes with the default encoding
			// and checked by the process-wide ServicePointManager validation callback.
			var certificate = new X509Certificate2(Encoding.Default.GetBytes(e.CertificateValue));

			if (ServicePointManager.ServerCertificateValidationCallback(this, certificate, new X509Chain(),
				SslPolicyErrors.RemoteCertificateNotAvailable))
			{
				// When the callback approves, every failure SharpSvn reported is accepted.
				// Otherwise none are accepted, and the certificate details are only logged.
				e.AcceptedFailures = e.Failures;
			}
			else
			{
				this.logger.Log(LogLevel.Warn, $"OnSslCertificateError. " +
					$"CommonName={e.CommonName}. Issuer={e.Issuer}. ValidFrom={e.ValidFrom}. ValidUntil={e.ValidUntil}. " +
					$"Failures={e.Failures}. Save={e.Save}. MaySave={e.MaySave}", null);
			}
		}

		private void ConfigureServers(Uri repositoryUri, IProxyConfigurer serversConfigurer)
		{
			var proxyUri = this.webProxyManager.GetProxyForUrl(repositoryUri);

			// No proxy is configured
			if (proxyUri.Host == repositoryUri.Host)
			{
				return;
			}

			serversConfigurer.SetProxy(proxyUri.Host, proxyUri.Port);

			// Proxy credentials are applied only when a user name is stored. The stored password
			// is decrypted at this point, each time a remote client is configured.
			if (!string.IsNullOrEmpty(this.modelerSettingsManager.Settings.ProxyUserName))
			{
				serversConfigurer.SetCredentials(this.modelerSettingsManager.Settings.ProxyUserName,
					CredentialProtection.Decrypt(this.modelerSettingsManager.Settings.EncryptedProxyPassword));
			}
		}

		private readonly ISvnAuthenticationManager svnAuthenticationManager;
		private readonly IWebProxyManager webProxyManager;
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly ILogger logger;
	}
}
