using System.Web.Services.Description;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Simple data carrier class. Contains a Port and its associated SoapAddressBinding.
    /// </summary>
    public class PortInfo
    {
        /// <summary>
        /// All three values are fixed at construction; the setters are private.
        /// </summary>
        public PortInfo(Port port, SoapAddressBinding soapAddressBinding, SoapVersion soapVersion)
        {
            Port = port;
            SoapAddressBinding = soapAddressBinding;
            SoapVersion = soapVersion;
        }

        public Port Port { get; private set; }

        public SoapAddressBinding SoapAddressBinding { get; private set; }

        public SoapVersion SoapVersion { get; private set; }
    }
}
