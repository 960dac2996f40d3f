/*
 * Certificate algorithm for SSL. The labels recommend PKIX and keep SunX509 for backwards
 * compatibility.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Settings
{
    public enum SslCertificateAlgorithm
    {
        [Description("PKIX (recommended)")]
        PKIX,
        [Description("SunX509 (for backwards compatibility)")]
        SunX509,
    }
}
