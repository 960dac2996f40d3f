/*
 * A certificate kept in certificate settings as raw bytes with a type. Issuer, Subject and
 * ValidPeriod are string views, and GetCertificate yields an X509Certificate2.
 */
using Zenranix.Modeler.Storage;
using System;
using System.Security.Cryptography.X509Certificates;

namespace Zenranix.Modeler.Settings
{
    [ModelInterface("Settings", "Certificate")]
    public interface ICertificate : IDocumentObject<ICertificateSettings>
    {
        string Issuer { get; }
        string Subject { get; }
        string ValidPeriod { get; }

        X509Certificate2 GetCertificate();

        CertificateType Type { get; set; }

        byte[] Data { get; set; }
    }
}
