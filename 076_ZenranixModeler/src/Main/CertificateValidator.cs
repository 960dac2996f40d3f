/*
 * Decides whether a TLS server certificate that failed the platform's own checks may still be
 * used, by asking the user. Public keys the user accepts are remembered on this instance, so a
 * later certificate with the same key passes without a prompt. Declining stores nothing, so the
 * same key is asked about again next time. Choosing to view the certificate leads back to the same
 * question.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.Gui;
using System.Security.Cryptography.X509Certificates;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Main
{
    [Service]
    class CertificateValidator : ICertificateValidator
    {
        private const string ACCEPT_CAPTION = "Accept for this session";
        private const string DECLINE_CAPTION = "Decline";
        private const string VIEW_CAPTION = "View certificate information";

        private readonly IGuiThreadExecutor guiThreadExecutor;
        
        /// <summary>
        /// Public key strings accepted in this session; nothing removes entries, and they last only
        /// as long as this instance.
        /// </summary>
        private readonly HashSet<string> trustedPublicKeys = new HashSet<string>();

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();


        public CertificateValidator(IGuiThreadExecutor guiThreadExecutor)
        {
            this.guiThreadExecutor = guiThreadExecutor;
        }

        public bool ValidateCertificate(X509Certificate certificate)
        {
            // Only X509Certificate2 gives the public key string and the name info used below, so
            // any other X509Certificate is refused outright.
            var certificate2 = certificate as X509Certificate2;
            if (certificate2 == null)
            {
                logger.Error("Encountered an old untrusted certificate. Issuer = '" + certificate.Issuer + "' Subject = '" + certificate.Subject + "'");
                return false;
            }

            var publicKey = certificate2.GetPublicKeyString();
            if (publicKey == null)
            {
                logger.Error("Encountered an untrusted certificate with no public key. Issuer = '" + certificate.Issuer + "' Subject = '" + certificate.Subject + "'");
                return false;
            }
            if (trustedPublicKeys.Contains(publicKey))
                return true;

            // Viewing shows the certificate on the GUI thread and then repeats the question; only
            // accept or decline leave the loop, and decline is the default answer.
            while (true)
            {
                var issuer = certificate2.GetNameInfo(X509NameType.SimpleName, true);
                var subject = certificate2.GetNameInfo(X509NameType.SimpleName, false);
                var accept = UIFramework.Dialogs.AskQuestion($"An untrusted certificate was encountered.\n\nIf this is the certificate of the local HTTP proxy server you can safely accept it.\n\nYou can also view the certificate and install it permanently.\n\nIssuer: {issuer}\nSubject: {subject}", new[] { ACCEPT_CAPTION, DECLINE_CAPTION, VIEW_CAPTION }, DECLINE_CAPTION);
                if (accept == VIEW_CAPTION)
                {
                    guiThreadExecutor.Execute(() => X509Certificate2UI.DisplayCertificate(certificate2));
                }
                else
                {
                    if (accept == ACCEPT_CAPTION)
                    {
                        trustedPublicKeys.Add(publicKey);
                        return true;
                    }
                    return false;
                }
            }
        }

    }
}
