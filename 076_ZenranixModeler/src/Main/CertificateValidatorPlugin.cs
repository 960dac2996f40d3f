/*
 * Installs a process-wide server certificate callback when the plugin initialises. Certificates
 * without SSL policy errors pass, and every other one is handed to the certificate validator
 * service, which may ask the user.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Plugins.Gui;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net;

namespace Zenranix.Modeler.Main
{
    [Service]
    class CertificateValidatorPlugin : GuiPluginBase
    {
        private readonly ICertificateValidator certificateValidator;

        public CertificateValidatorPlugin(ICertificateValidator certificateValidator)
        {
            this.certificateValidator = certificateValidator;
        }

        public override void Init()
        {
            // Assigning replaces any callback installed earlier in the process.
            ServicePointManager.ServerCertificateValidationCallback = ValidateCertificate;
        }

        private bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;
            return certificateValidator.ValidateCertificate(certificate);
        }
    }
}
