/*
 * Kind of a stored certificate: an authority certificate or a client certificate.
 */
namespace Zenranix.Modeler.Settings
{
    public enum CertificateType
    {
        Authority, Client
    }
}
