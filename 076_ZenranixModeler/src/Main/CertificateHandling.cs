/*
 * Lets TLS connections go ahead when the platform reports no certificate policy errors, and
 * otherwise asks the user whether to accept the server certificate. Init must run to install the
 * callback, which replaces the process-wide validation hook for ServicePointManager-based
 * connections. Certificates the user accepts are remembered by public key in an in-memory set, so
 * later connections that present the same key pass without a prompt. A certificate that is not an
 * X509Certificate2, has no public key string, or is declined causes the connection to be rejected.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

// ReSharper disable PossibleNullReferenceException
namespace Zenranix.Modeler.Main
{
	[Service]
	internal class CertificateHandling : GuiPluginBase
	{
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private const string ACCEPT_CAPTION = "Accept for this Modeler session";
		private const string DECLINE_CAPTION = "Decline";
		private const string VIEW_CAPTION = "View certificate information";

		/// <summary>
		/// Holds the public key strings the user accepted. The set lives only in memory, so trust
		/// lasts for this session and is asked for again after a restart.
		/// </summary>
		private readonly HashSet<string> trustedPublicKeys = new HashSet<string>();

		public CertificateHandling([NotNull] IGuiThreadExecutor guiThreadExecutor)
		{
			if (guiThreadExecutor == null) throw new ArgumentNullException("guiThreadExecutor");
			this.guiThreadExecutor = guiThreadExecutor;
		}

		/// <summary>
		/// Assigning the callback overwrites any earlier handler rather than chaining to it.
		/// </summary>
		public override void Init()
		{
			// Taken from http://msdn.microsoft.com/en-us/library/office/dn631526(v=office.15).aspx
			ServicePointManager.ServerCertificateValidationCallback = ValidateCertificate;
		}

		private bool ValidateCertificate(object sender, X509Certificate certificate,
			System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			if(sslPolicyErrors == SslPolicyErrors.None) return true;

			X509Certificate2 certificate2 = certificate as X509Certificate2;
			if(certificate2 == null) return false;

			string publicKey = certificate2.GetPublicKeyString();
			if(publicKey == null) return false;
			// Trust is matched on the public key alone, so a certificate with a different subject
			// or issuer but the same key is accepted without asking.
			if(trustedPublicKeys.Contains(publicKey)) return true;

			string answer;
			// The question is repeated after each view of the certificate, so only Accept or
			// Decline leave the loop; Decline is the default answer.
			while(true)
			{
				string issuer = certificate2.GetNameInfo(X509NameType.SimpleName, true);
				string subject = certificate2.GetNameInfo(X509NameType.SimpleName, false);
				answer =
					Dialogs.AskQuestion(string.Format("An untrusted certificate was encountered.\n\n" +
						"If this is the certificate of the local HTTP proxy server you can safely accept it.\n\n" +
						"You can also view the certificate and install it permanently.\n\nIssuer: {0}\nSubject: {1}",
						issuer, subject), new[] { ACCEPT_CAPTION, DECLINE_CAPTION, VIEW_CAPTION }, DECLINE_CAPTION);
				if(answer != VIEW_CAPTION) break;
				// The certificate viewer is run through the GUI thread executor and is owned by
				// the dialog owner window's handle.
				guiThreadExecutor.Execute(() => X509Certificate2UI.DisplayCertificate(certificate2, Dialogs.GetOwnerWindow().Handle));
			}

			if(answer == ACCEPT_CAPTION)
			{
				trustedPublicKeys.Add(publicKey);
				return true;
			}
			return false;
		}
	}
}
