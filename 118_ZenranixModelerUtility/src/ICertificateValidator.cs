/*
 * Declares a check that accepts or rejects an X.509 certificate.
 */
using System.Security.Cryptography.X509Certificates;

namespace Zenranix.Modeler.Utility
{
    public interface ICertificateValidator
    {
        bool ValidateCertificate(X509Certificate certificate);
    }
}
