using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// An IPv4 address of this machine on a local network, and the kind of connection it is on.
    /// </summary>
    public class NetworkConnectionInfo
    {
        public NetworkConnectionInfo(IPAddress ipAddress, NetworkConnectionType connectionType)
        {
            IpAddress = ipAddress;
            ConnectionType = connectionType;
        }

        public IPAddress IpAddress { get; }

        public NetworkConnectionType ConnectionType { get; }
    }

    /// <summary>
    /// The local network connections through which other devices (a phone on the same network) can
    /// reach this machine. Written from its caller, the progressive web app dialog.
    /// </summary>
    public static class NetworkUtil
    {
        /// <summary>
        /// The IPv4 addresses of the network interfaces that are up; loopback and tunnel interfaces
        /// are left out.
        /// </summary>
        public static IEnumerable<NetworkConnectionInfo> GetLocalNetworkConnections()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(networkInterface => networkInterface.OperationalStatus == OperationalStatus.Up)
                .Where(networkInterface => networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                .SelectMany(networkInterface => networkInterface.GetIPProperties().UnicastAddresses
                    .Where(address => address.Address.AddressFamily == AddressFamily.InterNetwork)
                    .Select(address => new NetworkConnectionInfo(address.Address, GetConnectionType(networkInterface))))
                .ToList();
        }

        private static NetworkConnectionType GetConnectionType(NetworkInterface networkInterface)
        {
            return networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211
                ? NetworkConnectionType.Wireless
                : NetworkConnectionType.Ethernet;
        }
    }
}
