/*
 * Two client certificate choices; only Default carries a display description.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
    public enum ClientCertificateType
    {
        [Description("Use app settings (default)")] Default,
        Override
    }
}
