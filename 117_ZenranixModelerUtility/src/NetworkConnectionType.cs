namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Represents network connection type
    /// </summary>
    public enum NetworkConnectionType
    {
        /// <summary>
        /// Ethernet, LAN
        /// </summary>
        Ethernet,
        /// <summary>
        /// The name callers give <see cref="Ethernet"/>.
        /// </summary>
        Wired = Ethernet,
        /// <summary>
        /// WiFi network
        /// </summary>
        Wireless
    }
}
